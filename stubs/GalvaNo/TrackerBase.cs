// Stand-in for the host program's library: pose from raw rotation, calibration and offsets.
using System;
using System.Runtime.Serialization;
using System.Windows.Input;
using System.Windows.Media.Media3D;

namespace GalvaNo.Contracts.Trackers
{
    [DataContract]
    public abstract class TrackerBase : ITracker, ILoadable
    {
        // One move command shifts the position offset by this much.
        private const double Step = 0.1;

        protected TrackerBase()
        {
            PositionScaleFactor = 1;
            MoveForwardCommand = Move(0, 0, -1);
            MoveBackwardCommand = Move(0, 0, 1);
            MoveLeftCommand = Move(-1, 0, 0);
            MoveRightCommand = Move(1, 0, 0);
            MoveUpCommand = Move(0, 1, 0);
            MoveDownCommand = Move(0, -1, 0);
            // The current pose becomes straight ahead.
            CalibrateCommand = new RelayCommand(() => { BaseRotation = RawRotation; UpdatePositionAndRotation(); });
            ResetCommand = new RelayCommand(() =>
            {
                BaseRotation = Quaternion.Identity;
                RotationOffset = Quaternion.Identity;
                BasePosition = new Vector3D();
                PositionOffset = new Vector3D();
                UpdatePositionAndRotation();
            });
        }

        public bool IsActive { get; set; }
        public bool IsEnabled { get; set; }
        public Quaternion RawRotation { get; protected set; }
        public Quaternion BaseRotation { get; set; }
        public Quaternion Rotation { get; set; }
        public Quaternion RotationOffset { get; set; }
        public Vector3D BasePosition { get; set; }
        public Vector3D Position { get; set; }
        public Vector3D PositionOffset { get; set; }
        public double PositionScaleFactor { get; set; }
        public ICommand MoveForwardCommand { get; private set; }
        public ICommand MoveBackwardCommand { get; private set; }
        public ICommand MoveLeftCommand { get; private set; }
        public ICommand MoveRightCommand { get; private set; }
        public ICommand MoveUpCommand { get; private set; }
        public ICommand MoveDownCommand { get; private set; }
        public ICommand CalibrateCommand { get; private set; }
        public ICommand ResetCommand { get; private set; }

        public virtual void Load()
        {
        }

        public virtual void Unload()
        {
        }

        // Rotation = inverse(base) * raw * offset; Position = base + offset * scale.
        protected void UpdatePositionAndRotation()
        {
            Quaternion inverse = BaseRotation;
            inverse.Invert();
            Rotation = inverse * RawRotation * RotationOffset;
            Position = BasePosition + PositionOffset * PositionScaleFactor;
        }

        private ICommand Move(double x, double y, double z)
        {
            return new RelayCommand(() =>
            {
                PositionOffset += new Vector3D(x, y, z) * Step;
                UpdatePositionAndRotation();
            });
        }

        private sealed class RelayCommand : ICommand
        {
            private readonly Action _action;

            public RelayCommand(Action action)
            {
                _action = action;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                _action();
            }
        }
    }
}
