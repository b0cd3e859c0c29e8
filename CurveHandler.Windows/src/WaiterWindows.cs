/*
 * Blocks the calling thread for the given number of milliseconds.
 */
using System.Threading;
using CurveHandler.PCL;

namespace CurveHandler.Windows
{
    public class WaiterWindows : IWaiter
    {
        public void Wait(int time)
        {
            Thread.Sleep(time);
        }
    }
}
