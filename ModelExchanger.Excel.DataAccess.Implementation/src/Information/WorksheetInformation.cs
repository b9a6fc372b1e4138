namespace ModelExchanger.Excel.DataAccess.Implementation.Information
{
    using System.Collections.Generic;

    ///<summary>Reader of an Excel Spreadsheet information</summary>
    public sealed class WorksheetInformation
    {
        #region Constructors (1) 
        ///<summary>
        ///  Create a new WorksheetInformation
        ///</summary>
        public WorksheetInformation(int startRowIndex, int endRowIndex)
        {
            Properties = new List<IPropertyInformation>();
            // The row bounds are fixed at construction; only the property list changes afterwards.
            StartRowIndex = startRowIndex;
            EndRowIndex = endRowIndex;
        }
        #endregion Constructors 

        #region Properties (3) 
        /// <summary>
        ///  Property information of the worksheet
        /// </summary>
        public List<IPropertyInformation> Properties { get; set; }

        /// <summary>
        ///  Start row number of the spreadsheet
        /// </summary>
        public int StartRowIndex { get; }

        ///<summary>
        ///  End row number of the spreadsheet
        /// </summary>
        public int EndRowIndex { get; }

        #endregion Properties 
    }
}
