/*
 * Plain data holder for one calibration report: identifying GUIDs, device serial and model
 * numbers, the people and dates involved, a sales order and a temperature range in kelvin. It
 * carries two byte payloads, a compressed bundle of report files with its file name and a curve
 * file. It has no behavior of its own.
 */
using System;

namespace CurveHandler.PCL {
    public class CalibrationReport {
        public Guid CalibrationReportIndex { get; set; }
        public Guid CalibrationRunDeviceIndex { get; set; }
        public string SerialNumber { get; set; }
        public string ModelNumber { get; set; }
        public byte[] CompressedCaibrationRunReportFiles { get; set; }
        public byte[] Curvefile { get; set; }
        public string CompressedFileName { get; set; }
        public int CalibrationReportStatusIndex { get; set; }
        public DateTime AddedDate { get; set; }
        public string ReportID { get; set; }
        public string TechnicianName { get; set; }
        public string ApproverName { get; set; }
        public DateTime CalibrationDate { get; set; }
        public DateTime ReportDate { get; set; }
        public DateTime RecommendedRecalDate { get; set; }
        public string SalesOrderNumber { get; set; }
        public double TempRangeLowLimitInKelvin { get; set; }
        public double TempRangeUpperLimitInKelvin { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
