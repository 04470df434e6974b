/*
 * Runs the firmware transfer phase of the window. startUpdate restarts the worker thread and
 * starts the updater. runUpdate is called on each timer tick while the sequence is Update, and it
 * copies the updater's times, progress and last message into the window. On Finish or Failed it
 * stops the worker, sets flagUpdateFinish and stamps timeChangeModeNext, so a later tick returns
 * to waiting for a new device.
 */
namespace AutoUpdate
{
    using System;
    using System.IO.Ports;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using BelriLin.Selmevia.Drone12.Protocol;
    using BelriLin.Selmevia.Drone12.Protocol.Update;
    using BelriLin.Selmevia.Drone12.Protocol.System;
    using BelriLin.Communication;
    using AutoUpdate.Properties;
    using Microsoft.Win32;


    public partial class MainWindow
    {
        private void startUpdate()
        {
            disposeThread();
            Thread.Sleep(100);
            flagUpdateFinish = false;
            updater.start(57600, DataExchangeType.Double, true);
            startThread();
        }

        private void runUpdate()
        {
            if (updater == null) return;
            if (updater.drone.connector.isOpen() == false) return;


            // Once finished, the updater is no longer polled. timeChangeModeNext was set to NOW,
            // so the strict comparison switches to waiting on the first tick that falls at least
            // one millisecond later.
            if (flagUpdateFinish == true)
            {
                if (timeChangeModeNext < NOW)
                {
                    set(Sequence.WaitingForNewDevice);
                }
                return;
            }

            StateUpdate stateUpdate = updater.getStatus();

            // Elapsed and total time are shown with one decimal each, so 3.24 and 12 display as
            // 3.2 / 12.0. On Finish or Failed the switch below overwrites this text.
            textBoxInformation.Text = String.Format("{0:0.0} / {1:0.0}", updater.timeProgress, updater.timeTotal);

            progressBarUpdate.Value = updater.getProgress();

            switch (stateUpdate)
            {
                case StateUpdate.Finish:
                    textBoxInformation.Text = String.Format("{0} ({1:0.0}초)", AutoUpdate.Properties.Resources.messageUpdateComplete, updater.timeTotal);
                    disposeThread();
                    flagUpdateFinish = true;
                    timeChangeModeNext = NOW;
                    break;

                case StateUpdate.Failed:
                    textBoxInformation.Text = AutoUpdate.Properties.Resources.messageUpdateFailed;
                    disposeThread();
                    flagUpdateFinish = true;
                    timeChangeModeNext = NOW;
                    break;
            }
            this.InvalidateVisual();
            textBoxSequence.Text = messageUpdater;
        }

        private void WriteMessege(string msg)
        {
            messageUpdater = msg;
        }

    }
}
