using System;

namespace CompareField
{
    /// <summary>
    /// Which side of a compare row receives the value. Left is the GoldMine side and Right the
    /// QuickBooks side, so data going into QuickBooks (GMToQB) moves Right.
    /// </summary>
    public enum Direction
    {
        None = 0,
        Neither = None,
        Left = 1,
        QBToGM = Left,
        Right = 2,
        GMToQB = Right
    }

    public delegate void CompareFieldButtonClickHandler(object sender, CompareFieldButtonEventArgs e);
    public delegate void CompareFieldButtonDoubleClickHandler(object sender, CompareFieldButtonEventArgs e);

    /// <summary>
    /// What an arrow click hands to its handler: the direction chosen, whether it was the second
    /// click of a double click, the value sent and the record identifiers of the row.
    /// </summary>
    public class CompareFieldButtonEventArgs : EventArgs
    {
        public Direction direction;
        public bool bDoubleClick;
        public string sText;
        public string QBListID;
        public string GMC1RecID;
        public string QBEditSequence;
        public bool IsCustomer;

        public CompareFieldButtonEventArgs(Direction direction, bool bDoubleClick, string sText, string QBListID, string GMC1RecID, string QBEditSequence, bool IsCustomer)
        {
            this.direction = direction;
            this.bDoubleClick = bDoubleClick;
            this.sText = sText;
            this.QBListID = QBListID;
            this.GMC1RecID = GMC1RecID;
            this.QBEditSequence = QBEditSequence;
            this.IsCustomer = IsCustomer;
        }
    }
}
