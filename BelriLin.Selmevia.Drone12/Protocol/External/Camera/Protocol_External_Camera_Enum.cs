/*
 * Camera command codes and camera modes. In each enum, EndOfType sits one above the highest member
 * and marks the end of the range.
 */
namespace BelriLin.Selmevia.Drone12.Protocol.External.Camera
{
    public enum CommandType
    {
        None = 0,
        Stop = 1,
        VideoCapture = 16,
        VideoRecordingStart = 17,
        VideoRecordingStop = 18,
        TakePhoto = 32,
        EndOfType = 33,
    }

    public enum ModeCamera
    {
        None = 0,
        Stop = 1,
        Error = 2,
        Camera = 16,
        Recording = 17,
        EndOfType = 18,
    }
}
