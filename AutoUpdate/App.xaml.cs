namespace AutoUpdate
{
    using System.Windows;

    public partial class App : Application
    {
    }
}
