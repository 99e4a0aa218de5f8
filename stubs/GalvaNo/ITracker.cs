// Stand-in for the host program's library: what the host reads from a tracker.
using System.Windows.Input;
using System.Windows.Media.Media3D;

namespace GalvaNo.Contracts.Trackers
{
    public interface ITracker
    {
        bool IsActive { get; set; }
        bool IsEnabled { get; set; }
        Quaternion BaseRotation { get; set; }
        Quaternion Rotation { get; set; }
        Quaternion RotationOffset { get; set; }
        Vector3D BasePosition { get; set; }
        Vector3D Position { get; set; }
        Vector3D PositionOffset { get; set; }
        double PositionScaleFactor { get; set; }
        ICommand MoveForwardCommand { get; }
        ICommand MoveBackwardCommand { get; }
        ICommand MoveLeftCommand { get; }
        ICommand MoveRightCommand { get; }
        ICommand MoveUpCommand { get; }
        ICommand MoveDownCommand { get; }
        ICommand CalibrateCommand { get; }
        ICommand ResetCommand { get; }
    }
}
