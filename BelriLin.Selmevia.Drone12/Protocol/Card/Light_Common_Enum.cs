/*
 * Names the three light color channels and the two light locations, each numbered from zero.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.Card
{
    public enum LightColor
    {
        Red = 0,
        Green,
        Blue,
    }

    public enum LightLocation
    {
        Front = 0,
        Rear,
    }
}
