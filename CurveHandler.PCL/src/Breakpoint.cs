/*
 * Holds one curve point: a sensor reading, a temperature and an optional spline curvature.
 * Equality and hashing use only Sensor and Temperature, so two points that differ only in
 * curvature are equal.
 */
using System;

namespace CurveHandler.PCL {
    public class Breakpoint {
        private const double ConsideredToBeZero = 1e-50;

        public double Sensor { get; set; }
        public double Temperature { get; set; }
        public double Curvature { get; set; }

        /// <summary>
        /// The reader treats a point whose sensor and temperature are both under 1e-50 as the
        /// end-of-curve marker. Curvature plays no part in this test.
        /// </summary>
        public bool IsZero() {
            return Math.Abs(Sensor) < ConsideredToBeZero && Math.Abs(Temperature) < ConsideredToBeZero;
        }

        #region IEquatable

        public override bool Equals(object obj) {
            Breakpoint breakpoint = (Breakpoint)obj;
            return Sensor.Equals(breakpoint.Sensor) && Temperature.Equals(breakpoint.Temperature);
        }

        public override int GetHashCode() {
            int result = -1019362136;
            result = result * -1521134295 + Sensor.GetHashCode();
            result = result * -1521134295 + Temperature.GetHashCode();
            return result;
        }
        #endregion
    }
}
