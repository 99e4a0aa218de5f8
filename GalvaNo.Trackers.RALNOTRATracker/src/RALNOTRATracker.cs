/*
 * Reads an orientation quaternion from a native library on a timer and feeds it into the shared
 * tracker base. Load enables the tracker and starts a 15 ms dispatcher timer. Each tick calls the
 * native read, turns the four floats into RawRotation with two components negated, and asks the
 * base to recompute position and rotation. Unload stops the timer. The explicit ITracker members
 * forward each property and command to TrackerBase.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using GalvaNo.Contracts;
using GalvaNo.Contracts.Trackers;
using GalvaNo.Helpers;

namespace GalvaNo.Trackers.RALNOTRATracker
{
    [DataContract]
    public class RALNOTRATracker : TrackerBase, ITracker, ILoadable
    {
        /// <summary>
        /// Created in the constructor, started by Load and stopped by Unload; as a DispatcherTimer,
        /// its ticks run on the thread that constructed the tracker.
        /// </summary>
        private readonly DispatcherTimer _timer;

        /// <summary>
        /// Uses the cdecl convention; the arrays are marshalled as float pointers, and a false
        /// return is treated as no reading.
        /// </summary>
        [DllImport("SZVRAPPDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool RALNOTRA_GetData(
                  float[] inputs,
                  float[] outputs);

        public RALNOTRATracker()
        {
            _timer = new DispatcherTimer(DispatcherPriority.Send);
            // A 15 ms interval allows at most about 66 reads per second, and Send priority puts
            // ticks ahead of other queued dispatcher work.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 15);
            _timer.Tick += timer_Tick;
        }

        public override void Load()
        {
            try
            {
                // Leaves an already enabled tracker untouched, so Load can be called again; if
                // setting the flag throws, it is logged and reset to false, and the timer still
                // starts.
                if (!IsEnabled)
                {
                    IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Error(ex.Message, ex);
                IsEnabled = false;
            }

            _timer.Start();
        }

        public override void Unload()
        {
            _timer.Stop();
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Fresh arrays are allocated on every tick, and the single input element is set to
                // 1 before each call.
                float[] pInputs = new float[1];

                pInputs[0] = 1;

                // Receives four floats in the order the Quaternion constructor below takes them:
                // X, Y, Z, W.
                float[] quat = new float[4];

                // A failed read (no headset) leaves the last rotation as it was.
                if (!RALNOTRA_GetData(pInputs, quat))
                {
                    return;
                }

                Console.WriteLine(quat[0]);

                // Y and W are negated, e.g. (0.1, 0.2, 0.3, 0.9) becomes Quaternion(0.1, -0.2,
                // 0.3, -0.9); since q and -q describe one rotation, this equals negating X and Z
                // instead.
                RawRotation = new Quaternion(quat[0], -quat[1], quat[2], -quat[3]);

                // Called only after RawRotation is set, so the update works from this tick's
                // reading.
                UpdatePositionAndRotation();
            }
            catch (Exception ex)
            {
                // Errors, including a missing native DLL on the first call, are logged on every
                // tick while the timer keeps running.
                Logger.Instance.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Throws with the given message only when the result code is -1; any other value passes.
        /// </summary>
        private static void ThrowErrorOnResult(int result, string message)
        {
            if (result == -1)
            {
                throw new Exception(message);
            }
        }

        #region ITracker implementation

        /// <summary>
        /// These explicit members read and write straight through to TrackerBase, so access through
        /// ITracker behaves the same as access through the class.
        /// </summary>
        bool ITracker.IsActive
        {
            get { return base.IsActive; }
            set { base.IsActive = value; }
        }

        bool ITracker.IsEnabled
        {
            get { return base.IsEnabled; }
            set { base.IsEnabled = value; }
        }

        Quaternion ITracker.BaseRotation
        {
            get { return base.BaseRotation; }
            set { base.BaseRotation = value; }
        }

        Quaternion ITracker.Rotation
        {
            get { return base.Rotation; }
            set { base.Rotation = value; }
        }

        Quaternion ITracker.RotationOffset
        {
            get { return base.RotationOffset; }
            set { base.RotationOffset = value; }
        }

        Vector3D ITracker.BasePosition
        {
            get { return base.BasePosition; }
            set { base.BasePosition = value; }
        }

        Vector3D ITracker.Position
        {
            get { return base.Position; }
            set { base.Position = value; }
        }

        Vector3D ITracker.PositionOffset
        {
            get { return base.PositionOffset; }
            set { base.PositionOffset = value; }
        }

        double ITracker.PositionScaleFactor
        {
            get { return base.PositionScaleFactor; }
            set { base.PositionScaleFactor = value; }
        }

        System.Windows.Input.ICommand ITracker.MoveForwardCommand
        {
            get { return base.MoveForwardCommand; }
        }

        System.Windows.Input.ICommand ITracker.MoveBackwardCommand
        {
            get { return base.MoveBackwardCommand; }
        }

        System.Windows.Input.ICommand ITracker.MoveLeftCommand
        {
            get { return base.MoveLeftCommand; }
        }

        System.Windows.Input.ICommand ITracker.MoveRightCommand
        {
            get { return base.MoveRightCommand; }
        }

        System.Windows.Input.ICommand ITracker.MoveUpCommand
        {
            get { return base.MoveUpCommand; }
        }

        System.Windows.Input.ICommand ITracker.MoveDownCommand
        {
            get { return base.MoveDownCommand; }
        }

        System.Windows.Input.ICommand ITracker.CalibrateCommand
        {
            get { return base.CalibrateCommand; }
        }

        System.Windows.Input.ICommand ITracker.ResetCommand
        {
            get { return base.ResetCommand; }
        }

        #endregion
    }
}
