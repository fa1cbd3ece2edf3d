using System.Windows;

using HashCalculator.HashControls;

namespace HashCalculator
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
        : Application
    {

    }
}
