using System.Threading;
using CurveHandler.PCL;

namespace CurveHandler.Windows
{
    public class WaiterWindows : IWaiter
    {
        /// <summary>
        /// Blocks the calling thread for time milliseconds.
        /// </summary>
        public void Wait(int time)
        {
            Thread.Sleep(time);
        }

    }
}
