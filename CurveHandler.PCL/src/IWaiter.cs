/*
 * Pause abstraction the writer calls between instrument commands, in milliseconds.
 */
namespace CurveHandler.PCL {
	public interface IWaiter {
		void Wait(int waitTimeMilliseconds);
	}
}
