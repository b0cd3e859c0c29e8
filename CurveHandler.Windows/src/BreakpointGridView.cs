/*
 * Shows a curve's breakpoints in an editable grid and turns user edits into BreakpointTableChanged
 * events; the grid never changes the curve itself. Rebuild sets up the columns, clears the rows,
 * adds a "+" row at index 0 for entering new points, then adds one row per breakpoint, so grid row
 * n stands for breakpoint n-1. Return, leaving a row and clicks on the button column validate the
 * row and raise an add, edit or delete request. The rowDataDirty flag decides whether leaving a
 * row reports anything. currentBreakpoint keeps the sensor value from when sensor editing began,
 * so Escape in the temperature column can put it back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CurveHandler.PCL;

namespace CurveHandler.Windows
{
    public class BreakpointGridView : DataGridViewX
    {
        public event BreakpointTableChangedEventHandler BreakpointTableChanged;
        public delegate void BreakpointTableChangedEventHandler(object sender, BreakpointEventArgs e);

        /// <summary>
        /// Column layout: 0 is the add/delete button, 1 is sensor, 2 is temperature, and 3 is
        /// curvature, which exists only for spline curves (four columns).
        /// </summary>
        public readonly int CurvatureColNumber = 3;
        public readonly int SensorUnitColNumber = 1;
        public readonly int TemperatureColNumber = 2;
        /// <summary>
        /// Snapshot taken in OnCellBeginEdit when the sensor column is edited, and reset to null
        /// whenever a row is entered.
        /// </summary>
        private Breakpoint currentBreakpoint;
        /// <summary>
        /// First displayed scroll row saved by StoreSelectedRow, so RestoreSelectedRow can scroll
        /// back to it after a rebuild.
        /// </summary>
        private int selectedRowIndex;
        private bool rowDataDirty = false;

        /// <summary>
        /// Copied from the curve in Rebuild and read only by CheckForBadDataCellsAndCorrect;
        /// temperature may never be negative, whatever this is set to.
        /// </summary>
        public bool NegativeSensorValuesAllowed { private get; set; }

        public void ResetSelectedRow()
        {
            selectedRowIndex = 0;
            RestoreSelectedRow();
        }

        /// <summary>
        /// If the table shrank so that the saved index equals Rows.Count (for example 10 with 10
        /// rows), it steps back to 9, the last row.
        /// </summary>
        public void RestoreSelectedRow()
        {
            if (selectedRowIndex == Rows.Count)
                selectedRowIndex--;
            if (selectedRowIndex < Rows.Count)
                FirstDisplayedScrollingRowIndex = selectedRowIndex;
        }

        /// <summary>
        /// Rows are removed through CurrentRow. When no row is current, the first visible cell of
        /// row 0 is made current, because the button column is hidden in read-only mode and a
        /// hidden cell cannot become current.
        /// </summary>
        public void SafeleyClearRows()
        {
            while (Rows.Count > 0)
            {
                if (CurrentRow == null)
                { 
                    CurrentCell = 
                        Rows[0].Cells.Cast<DataGridViewCell>().First(cell => cell.Visible);
                }
                Rows.Remove(CurrentRow);
            }
        }

        /// <summary>
        /// The position is saved only while a cell is current; otherwise the previous value is
        /// kept.
        /// </summary>
        public void StoreSelectedRow()
        {
            if (CurrentCell != null)
                selectedRowIndex = FirstDisplayedScrollingRowIndex;
        }

        /// <summary>
        /// The checks run in this order because CheckForBadDataCellsAndCorrect parses every cell
        /// and needs the null check first. A failing check sets row.ErrorText. A blank "+" row
        /// passes, so the user can leave it without entering anything.
        /// </summary>
        public bool ValidateRow(DataGridViewRow row)
        {
            // If this is the empty [+] row, allow
            if (RowIsNull(row) && row.Index == 0)
                return true;

            // Check for empty cells in row
            if (!CheckRowForNullCellsAndCorrect(row)) return false;

            // Check cells for valid input
            if (!CheckForBadDataCellsAndCorrect(row)) return false;

            return true;
        }

        /// <summary>
        /// Gives exactly three columns, which AdjustColumnsForSpline relies on when it decides
        /// whether to add the curvature column.
        /// </summary>
        public void AddStandardColumnsToDataGridView()
        {

            Columns.Add(new DataGridViewButtonXColumn()
            {
                ColorTable = DevComponents.DotNetBar.eButtonColor.Flat,
                Width = 25,
                UseColumnTextForButtonValue = false
            });
            Columns.Add("SensorUnit", "Sensor Unit");
            Columns.Add("Temperature", "Kelvin");

        }

        /// <summary>
        /// Acts only on the expected column count, so repeated calls never add or remove the
        /// curvature column twice.
        /// </summary>
        public void AdjustColumnsForSpline(bool isSpline)
        {
            if (isSpline && ColumnCount == 3)
                Columns.Add("Curvature", "Curvature");

            else if (!isSpline && ColumnCount == 4)
                Columns.RemoveAt(CurvatureColNumber);
        }

        public void PopulateBreakpointsGridView(IProgressReporter progressReporter, Curve curve)
        {

            // Progress is counted in breakpoints, and each added row reports its index.
            progressReporter.StartProgress(curve.Breakpoints.Count, "Rebuilding table...");

            SetGridViewHeaders(curve);
            for (var row = 0; row < curve.Breakpoints.Count; ++row)
            {
                AddGridViewRow(curve.Breakpoints[row], ColumnCount);
                progressReporter.Progress.Report(row);
                // Lets the UI process messages while the grid is disabled during a long rebuild.
                Application.DoEvents();
            }

            AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
            progressReporter.ResetProgress();
        }
        #region Rebuild function
        /// <summary>
        /// The scroll position is stored before the rows are replaced and restored after they are
        /// written. Input is blocked for the whole rebuild.
        /// </summary>
        public void Rebuild(IProgressReporter progressReporter, Curve curve, bool readOnly)
        {
            Enabled = false;

            StoreSelectedRow();

            ConfigureGridViewColumns(curve);

            // Set once the columns exist, so that the button column is there to hide.
            ReadOnly = readOnly;

            NegativeSensorValuesAllowed = curve.NegativeSensorValuesAllowed;

            PopulateBreakpointsGridView(progressReporter, curve);

            // The rows just written hold the curve's own values, so no row is dirty.
            rowDataDirty = false;

            RestoreSelectedRow();

            Enabled = true;

            PerformLayout();
            Refresh();
        }
        #endregion
        #region Overrides of DataGridViewX

        protected override void OnReadOnlyChanged(EventArgs e)
        {
            // Hiding the button column in read-only mode also removes the add and delete buttons.
            if (Columns[0] != null)
                Columns[0].Visible = !ReadOnly;

            base.OnReadOnlyChanged(e);
        }

        protected virtual void OnBreakpointTableChanged(BreakpointEventArgs e)
        {
            // Clearing the flag here keeps a following OnRowValidated from reporting the same row
            // again.
            rowDataDirty = false;

            BreakpointTableChangedEventHandler handler = BreakpointTableChanged;
            if(handler != null)
                handler(this, e);
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            // A row that lacks sensor or temperature, such as the blank "+" row, takes no
            // snapshot, and the base CellBeginEdit is not called for it. The same holds when
            // parsing fails below.
            if (SensorOrTemperatureValueOfCurrentRowIsNull(e.RowIndex)) return;

            if (e.ColumnIndex == SensorUnitColNumber)
            {
                try
                {
                    currentBreakpoint = new Breakpoint
                    {
                        Sensor = double.Parse(Rows[e.RowIndex].Cells[SensorUnitColNumber].Value.ToString()),
                        Temperature = double.Parse(Rows[e.RowIndex].Cells[TemperatureColNumber].Value.ToString())
                    };
                }
                catch (FormatException){ return; }
                catch (OverflowException) { return; }
                catch (ArgumentNullException){ return; }
            }

            base.OnCellBeginEdit(e);
        }

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);

            // Only button clicks on real rows count; -1 is the column header row.
            if (e.ColumnIndex != 0 || e.RowIndex == -1)
                return;

            // Row 0's button adds the entered point. Any other row asks to delete breakpoint
            // RowIndex-1 (grid row 3 deletes breakpoint 2) without validation.
            if (e.RowIndex == 0)
            {
                AddNewBreakpointRequested();
            }
            else
            {
                OnBreakpointTableChanged(
                    new BreakpointEventArgs(e.RowIndex - 1, null, BreakpointEventArgs.BreakpointTableEventType.BreakpointDeleted));
            }
        }

        protected override void OnRowValidating(DataGridViewCellCancelEventArgs e)
        {
            DataGridViewRow row = Rows[e.RowIndex];
            // Cancelling keeps the user in the invalid row while ErrorText shows why.
            e.Cancel = !ValidateRow(row);
            base.OnRowValidating(e);
        }

        protected override void OnRowValidated(DataGridViewCellEventArgs e)
        {
            // Nothing is reported unless a value changed since the last event, Return commit or
            // rebuild.
            if (!rowDataDirty) return;

            // The row is chosen by CurrentCell: row 0 becomes an add request, and any other row an
            // edit request.
            if (CurrentCell.RowIndex == 0)
                AddNewBreakpointRequested();

            else
                EditBreakpointRequested(CurrentCell.RowIndex);

            base.OnRowValidated(e);
        }

        protected override void OnRowEnter(DataGridViewCellEventArgs e)
        {
            // A snapshot belongs to the row it was taken in.
            currentBreakpoint = null;
            base.OnRowEnter(e);
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            // This is set by any value change, including values written by AddGridViewRow. It is
            // cleared when a table-changed event is raised, Return commits a row or a rebuild ends.
            rowDataDirty = true;
            base.OnCellValueChanged(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                // Escape while editing the "+" row clears its sensor and temperature cells and its
                // error text.
                if (CurrentCell.RowIndex == 0 && CurrentCell.IsInEditMode)
                {
                    // Clear [+] row
                    Rows[CurrentCell.RowIndex].Cells[SensorUnitColNumber].Value = null;
                    Rows[CurrentCell.RowIndex].Cells[TemperatureColNumber].Value = null;
                    Rows[CurrentCell.RowIndex].ErrorText = null;
                }
                else if (CurrentCell.IsInEditMode 
                    && CurrentCell.ColumnIndex == TemperatureColNumber)
                {
                    // Replace cell value with original value, when this row's sensor was edited
                    if (currentBreakpoint != null)
                        Rows[CurrentCell.RowIndex].Cells[SensorUnitColNumber].Value =
                            currentBreakpoint.Sensor;

                    // The sensor cell gets back the value from the snapshot taken when editing of
                    // the sensor column began in this row. CancelEdit then drops the temperature
                    // edit, and EndEdit leaves edit mode.
                    CancelEdit();
                    EndEdit();
                }
            }

            // Return commits only in the last column, which is temperature with three columns and
            // curvature with four. In earlier columns it acts as Tab and moves to the next cell.
            if (keyData == Keys.Return && CurrentCell.IsInEditMode)
            {
                if (CurrentCell.ColumnIndex == ColumnCount - 1)
                {
                    EndEdit();

                    if (CurrentCell.RowIndex == 0)
                        AddNewBreakpointRequested();
                    else
                        EditBreakpointRequested(CurrentCell.RowIndex);

                    // Cleared even when validation failed and no event was raised, so leaving the
                    // row does not try again.
                    rowDataDirty = false;
                }
                else
                    keyData = Keys.Tab;
            }

            return base.ProcessDialogKey(keyData);
        }
        #endregion
        #region Event dispatching methods
        /// <summary>
        /// Reports breakpoint rowIndex-1 with values parsed from the row. An invalid row raises
        /// nothing and keeps its ErrorText.
        /// </summary>
        private void EditBreakpointRequested(int rowIndex)
        {
            if (ValidateRow(Rows[rowIndex]))
            {
                BreakpointEventArgs eventArgs = new BreakpointEventArgs(rowIndex - 1,
                                                     CreateBreakpointFromRow(rowIndex),
                                                     BreakpointEventArgs.BreakpointTableEventType.BreakpointEdited);
                OnBreakpointTableChanged(eventArgs);

            }
        }

        private void AddNewBreakpointRequested()
        {
            // ValidateRow accepts a blank row 0, so sensor and temperature are checked again here.
            // Index -1 marks a point that has no position yet.
            if (ValidateRow(Rows[0]) && !SensorOrTemperatureValueOfCurrentRowIsNull(0))
            {
                BreakpointEventArgs eventArgs = new BreakpointEventArgs(-1, 
                                                     CreateBreakpointFromRow(0),
                                                     BreakpointEventArgs.BreakpointTableEventType.BreakpointAdded);
                OnBreakpointTableChanged(eventArgs);
            }
        }
        #endregion
        #region Row data validation methods

        /// <summary>
        /// Parses with the current culture and assumes the cells are non-null and numeric, which
        /// holds because both callers run ValidateRow first. Curvature is read only in the
        /// four-column layout.
        /// </summary>
        private Breakpoint CreateBreakpointFromRow(int rowIndex)
        {
            Breakpoint currentBreakpoint = new Breakpoint
            {
                Sensor = double.Parse(Rows[rowIndex].Cells[SensorUnitColNumber].Value.ToString()),
                Temperature = double.Parse(Rows[rowIndex].Cells[TemperatureColNumber].Value.ToString())
            };

            if (Columns.Count == CurvatureColNumber + 1)
            {
                currentBreakpoint.Curvature =
                    double.Parse(Rows[rowIndex].Cells[CurvatureColNumber].Value.ToString());
            }

            return currentBreakpoint;
        }

        private bool CheckForBadDataCellsAndCorrect(DataGridViewRow row)
        {
            // All zeros not allowed
            bool allZeros = true;

            // Column 0 holds button text and is skipped. The first bad cell ends the check.
            for (int i = 1; i < Columns.Count; i++)
            {
                double doubleValue;

                // Parse cell value
                try { doubleValue = double.Parse(row.Cells[i].Value.ToString()); }
                catch (FormatException) 
                { 
                    row.ErrorText = string.Format("Invalid data Format");
                    return false; 
                }
                catch (OverflowException) 
                { 
                    row.ErrorText = string.Format("Invalid data Format");
                    return false; 
                }

                // Check if all cells are zero
                if (doubleValue > 1e-50)
                    allZeros = false;

                // Check for negative values in temperature and sensor unit cells
                if (i == TemperatureColNumber || i == SensorUnitColNumber && !NegativeSensorValuesAllowed)
                {
                    if (doubleValue < 0)
                    {
                        row.ErrorText = string.Format("Negative numbers not allowed");
                        return false;
                    }
                }
            }

            // All zeros not allowed
            if (allZeros)
            {
                row.ErrorText = string.Format("All zeros not allowed. Use delete button to delete point.");
                return false;
            }

            return true;
        }

        private bool CheckRowForNullCellsAndCorrect(DataGridViewRow row)
        {
            for (int i = 1; i < Columns.Count; i++)
            {
                if (row.Cells[i].Value == null)
                {
                    // The column index is shifted by one for GetColumnNameFromNumber, so column 1
                    // gives "sensor unit".
                    row.ErrorText = string.Format("No data in " + GetColumnNameFromNumber(i + 1) + " column");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Takes a 1-based column position; any position outside 2 to 4 gives an empty name.
        /// </summary>
        private string GetColumnNameFromNumber(int i)
        {
            switch (i)
            {
                case 2:
                    return "sensor unit";
                case 3:
                    return "temperature";
                case 4:
                    return "curvature";

            }
            return string.Empty;
        }

        /// <summary>
        /// Checks only the data columns, since the button column always holds "+" or "x".
        /// </summary>
        private bool RowIsNull(DataGridViewRow row)
        {
            for (int i = 1; i < Columns.Count; i++)
            {
                if (row.Cells[i].Value != null)
                    return false;
            }

            return true;
        }

        private bool SensorOrTemperatureValueOfCurrentRowIsNull(int rowIndex)
        {
            return Rows[rowIndex].Cells[SensorUnitColNumber].Value == null 
                || Rows[rowIndex].Cells[TemperatureColNumber].Value == null;
        }
        #endregion
        #region Grid View Initialization methods
        /// <summary>
        /// "x" is the delete button text. The header shows the grid row index, which is the
        /// breakpoint index plus one because row 0 is the "+" row. Each value written here marks
        /// the grid dirty until Rebuild clears the flag.
        /// </summary>
        private void AddGridViewRow(Breakpoint bp, int numCols)
        {
            int rowIndex = Rows.Add();

            Rows[rowIndex].Cells[0].Value = "x";
            Rows[rowIndex].Cells[SensorUnitColNumber].Value = bp.Sensor;
            Rows[rowIndex].Cells[TemperatureColNumber].Value = bp.Temperature;
            if (numCols == CurvatureColNumber + 1)
                Rows[rowIndex].Cells[CurvatureColNumber].Value = bp.Curvature;
            Rows[rowIndex].HeaderCell.Value = rowIndex.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets the sensor column title from the curve's unit type, empties the grid, and adds the
        /// "+" entry row as row 0.
        /// </summary>
        private void SetGridViewHeaders(Curve curve)
        {
            Columns[SensorUnitColNumber].HeaderText = curve.GetUnitsType();

            SafeleyClearRows();

            Rows.Add();
            Rows[0].HeaderCell.Value = "+";
            Rows[0].Cells[0].Value = "+";
        }

        /// <summary>
        /// The standard columns are created only on first use. After the spline adjustment, the
        /// button and sensor columns size to their content and the other columns fill the remaining
        /// width.
        /// </summary>
        private void ConfigureGridViewColumns(Curve curve)
        {
            if (ColumnCount == 0)
                AddStandardColumnsToDataGridView();

            AdjustColumnsForSpline(curve.IsSpline);

            MultiSelect = false;

            for (int col = 0; col < ColumnCount; ++col)
            {
                Columns[col].AutoSizeMode = (col <= 1) ? DataGridViewAutoSizeColumnMode.DisplayedCells : DataGridViewAutoSizeColumnMode.Fill;
                Columns[col].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
        #endregion
    }
}
