/*
 * Orders breakpoints by ascending Sensor value alone, with null sorting first. Curve's SortedSet
 * uses it, so two points with equal Sensor values count as duplicates.
 */
using System.Collections.Generic;

namespace CurveHandler.PCL {
    public class BreakpointsComparer : IComparer<Breakpoint> {
        public int Compare(Breakpoint x, Breakpoint y) {
            if(x == null) {
                if(y == null) {
                    return 0;
                }
                return -1;
            }
            if(y == null) {
                return 1;
            }
            if(x.Sensor < y.Sensor) {
                return -1;
            }
            return y.Sensor < x.Sensor ? 1 : 0;
        }
    }
}
