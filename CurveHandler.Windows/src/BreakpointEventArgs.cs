using CurveHandler.PCL;
using System;

namespace CurveHandler.Windows
{
	/// <summary>
    /// Data class representing event arguments passed in BreakpointAdded/Deleted events.
    /// </summary>
    public class BreakpointEventArgs : EventArgs
    {
        #region "Constructors"

        //Http://msdn.microsoft.com/en-us/library/tdcabkw3(v=vs.110).aspx

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="breakpointIndex">Index of breakpoint in table</param>
        /// <param name="breakpoint">Breakpoint in curve</param>
        /// <param name="type">Breakpoint table event</param>
        public BreakpointEventArgs(int breakpointIndex, Breakpoint breakpoint, BreakpointTableEventType type)
        {
            // Values are set once here, and private setters keep every handler seeing the same
            // data. No null check is made, so Breakpoint may be null.
            this.BreakpointIndex = breakpointIndex;
            this.Breakpoint = breakpoint;
            this.EventType = type;
        }

        #endregion

         
        #region "Properties"

        /// <summary>
        /// Gets index of breakpoint that was changed
        /// </summary> 
        public int BreakpointIndex { get; private set; }

        /// <summary>
        /// Gets breakpoint that was changed
        /// </summary>
        public Breakpoint Breakpoint { get; private set; }

        /// <summary>
        /// Gets breaddpoint table event type
        /// </summary>
        public BreakpointTableEventType EventType { get; private set; }

        #endregion

        /// <summary>
        /// Kind of change made to the breakpoint table
        /// </summary>
        public enum BreakpointTableEventType
        {
            /// <summary>
            /// Numbers are explicit so reordering the members keeps each value; anything storing or
            /// comparing the int form depends on them.
            /// </summary>
            BreakpointAdded = 0,
            BreakpointDeleted = 1,
            BreakpointEdited = 2,
        }

    }
}
