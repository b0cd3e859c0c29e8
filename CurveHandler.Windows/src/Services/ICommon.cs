/*
 * Contract for Common: parsing a curve name, posting a requesting-user request and picking a file.
 */
using CurveHandler.PCL;

namespace CurveHandler.Windows.Services
{
    public interface ICommon
    {
        int GetLocationByCurveName(string curveName);
        RequestingUser GenerateFileRequest(CurveUser curveUser);
        string OpenFileDialog();

    }
}
