/*
 * A WinForms control shows two values side by side and lets the user choose which side's value
 * wins. Callers load the pair through LeftValue and RightValue, which also fix the originals that
 * Reset restores. Typing in either box updates the current values, the pink highlight and which
 * arrows are enabled. Clicking an arrow copies the other side's text over a box the user has not
 * edited, marks that arrow and raises ButtonClick. A second click on the same arrow within the
 * system double-click time raises ButtonDoubleClick instead. ForcedDirection limits which arrow
 * can be used, and QBListID, GMC1RecID, QBEditSequence and IsCustomer are passed unchanged into
 * every event argument.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CompareField
{
    public partial class CompareFieldControl : UserControl
    {
        #region Members

        /// <summary>
        /// Arrow chosen by the last single click, or None after load or reset. The click handlers
        /// read it to tell a double click from a click on the other arrow.
        /// </summary>
        public Direction direction = Direction.None;
        /// <summary>
        /// Originals are set only by the LeftValue and RightValue setters, and Reset restores them.
        /// The arrow and TextChanged handlers compare box text against them to tell user edits from
        /// loaded values.
        /// </summary>
        private string m_OriginalLeftValue = string.Empty;
        private string m_OriginalRightValue = string.Empty;
        /// <summary>
        /// Current values follow the text boxes through the TextChanged handlers and are the values
        /// sent in event arguments.
        /// </summary>
        private string m_LeftValue = string.Empty;
        private string m_RightValue = string.Empty;
        /// <summary>
        /// Left allows only the left arrow, Right only the right arrow, and None allows both.
        /// </summary>
        private Direction m_ForcedDirection = Direction.None;
        /// <summary>
        /// Shared by both arrows. Because direction starts as None, the first arrow click is always
        /// a single click whatever this holds.
        /// </summary>
        private DateTime clickTime = DateTime.Now;
        private string m_GMC1RecID = string.Empty;
        private string m_QBListID = string.Empty;
        private string m_QBEditSequence = string.Empty;
        private bool m_bIsCustomer = true;
        private string m_LeftName = "left";
        private string m_RightName = "right";
        /// <summary>
        /// Each Resize refreshes this to the x position of the right box, so a caller can align a
        /// label over it. It stays 0 until the first Resize.
        /// </summary>
        private int m_LeftLocationForRightHandLabel = 0;
        private bool m_allowEdits = true;

        #endregion
        #region Properties

        public int LeftLocationForRightHandLabel
        {
            get { return m_LeftLocationForRightHandLabel; }
        }

        /// <summary>
        /// Toggles the whole ToolTip component, so it turns every tip in the control on or off, the
        /// reset button's included.
        /// </summary>
        public bool ShowToolTips
        {
            get { return toolTip1.Active; }
            set { toolTip1.Active = value; }
        }
        public bool IsCustomer
        {
            get { return m_bIsCustomer; }
            set { m_bIsCustomer = value; }
        }

        /// <summary>
        /// Setting a name rebuilds the tooltips of the matching box and arrow. Until a name is
        /// assigned, those controls have no tip; only the reset button has one from the designer.
        /// </summary>
        public string RightName
        {
            get { return m_RightName; }
            set { m_RightName = value;
                toolTip1.SetToolTip(txtRight, "The " + m_RightName + " value.");
                toolTip1.SetToolTip(bDirectionRight, "Single Click:\nSet the " + m_RightName + " value for later sync\n\nDouble Click:\nInstantly send the left hand value to " + m_RightName);
            }
        }

        public string LeftName
        {
            get { return m_LeftName; }
            set { m_LeftName = value; 
                toolTip1.SetToolTip(txtLeft, "The " + m_LeftName + " value.");
                toolTip1.SetToolTip(bDirectionLeft, "Single Click:\nSet the " + m_LeftName + " value for later sync\n\nDouble Click:\nInstantly send the right hand value to " + m_LeftName);
            }
        }
        public string QBEditSequence
        {
            get { return m_QBEditSequence; }
            set { m_QBEditSequence = value; }
        }
        public string GMC1RecID
        {
            get { return m_GMC1RecID; }
            set { m_GMC1RecID = value; }
        }

        public string QBListID
        {
            get { return m_QBListID; }
            set { m_QBListID = value; }
        }
        /// <summary>
        /// Disables a box when edits are off, and also disables the box on the side named by
        /// ForcedDirection whatever this value is. The forced direction is read only at set time,
        /// so set ForcedDirection first; changing it later leaves the boxes as they are.
        /// </summary>
        public bool AllowEdits
        {
            get { return m_allowEdits; }
            set 
            { 
                m_allowEdits = value;
                txtLeft.Enabled = m_allowEdits && !(m_ForcedDirection == Direction.Left);
                txtRight.Enabled = m_allowEdits && !(m_ForcedDirection == Direction.Right);
                txtLeft.ForeColor = System.Drawing.Color.Black;
                txtRight.ForeColor = System.Drawing.Color.Black;
            }
        }
        /// <summary>
        /// Enables only the arrow for the forced side, or both arrows for None. The TextChanged
        /// handlers and Reset later recompute arrow enablement from this field, and they may
        /// disable both arrows when the values match.
        /// </summary>
        public Direction ForcedDirection
        {
            get { return m_ForcedDirection; }
            set
            {
                m_ForcedDirection = value;
                if (m_ForcedDirection == Direction.Left)
                {
                    bDirectionLeft.Enabled = true;
                    bDirectionRight.Enabled = false;
                }
                else if (m_ForcedDirection == Direction.Right)
                {
                    bDirectionLeft.Enabled = false;
                    bDirectionRight.Enabled = true;
                }
                else
                {
                    bDirectionLeft.Enabled = bDirectionRight.Enabled = true;
                }

                txtLeft.ForeColor = System.Drawing.Color.Black;
                txtRight.ForeColor = System.Drawing.Color.Black;
  
            }
        }

        /// <summary>
        /// Sets both the current and the original left value. Writing txtLeft.Text raises
        /// txtLeft_TextChanged when the text changes, which updates the arrows; this setter then
        /// recolours from the stored values. Until the right side is set it is still empty, so any
        /// non-empty value shows as different.
        /// </summary>
        public string LeftValue
        {
            get { return m_LeftValue; }
            set { 
                m_OriginalLeftValue = m_LeftValue = value;
                txtLeft.Text = m_LeftValue;
                if (m_LeftValue != m_RightValue)
                {
                    txtLeft.BackColor = System.Drawing.Color.LightPink;
                    txtRight.BackColor = System.Drawing.Color.LightPink;
                }
                else
                {
                    txtLeft.BackColor = System.Drawing.SystemColors.Window;
                    txtRight.BackColor = System.Drawing.SystemColors.Window;
                }
                txtLeft.ForeColor = System.Drawing.Color.Black;
                txtRight.ForeColor = System.Drawing.Color.Black;
            }
        }
        /// <summary>
        /// Mirrors LeftValue for the right side, and this setter alone resets m_OriginalRightValue.
        /// </summary>
        public string RightValue
        {
            get { return m_RightValue; }
            set
            {
                m_OriginalRightValue = m_RightValue = value;
                txtRight.Text = m_RightValue;
                if (m_LeftValue != m_RightValue)
                {
                    txtLeft.BackColor = System.Drawing.Color.LightPink;
                    txtRight.BackColor = System.Drawing.Color.LightPink;
                }
                else
                {
                    txtLeft.BackColor = System.Drawing.SystemColors.Window;
                    txtRight.BackColor = System.Drawing.SystemColors.Window;
                }
                txtLeft.ForeColor = System.Drawing.Color.Black;
                txtRight.ForeColor = System.Drawing.Color.Black;
            }
        }

        #endregion


        #region Events

        /// <summary>
        /// The accessors combine handlers into a private delegate that OnButtonClick invokes
        /// directly. Delegate.Remove yields null once the last handler is gone.
        /// </summary>
        private CompareFieldButtonClickHandler m_bClick;
        public event CompareFieldButtonClickHandler ButtonClick
        {
            add
            {
                m_bClick = (CompareFieldButtonClickHandler)System.Delegate.Combine(m_bClick, value);
            }
            remove
            {
                m_bClick = (CompareFieldButtonClickHandler)System.Delegate.Remove(m_bClick, value);
            }
        }

        /// <summary>
        /// Same pattern as ButtonClick, raised only by a second quick click on the same arrow.
        /// </summary>
        private CompareFieldButtonDoubleClickHandler m_bDblClick;
        public event CompareFieldButtonDoubleClickHandler ButtonDoubleClick
        {
            add
            {
                m_bDblClick = (CompareFieldButtonDoubleClickHandler)System.Delegate.Combine(m_bDblClick, value);
            }
            remove
            {
                m_bDblClick = (CompareFieldButtonDoubleClickHandler)System.Delegate.Remove(m_bDblClick, value);
            }
        }
        protected virtual void OnButtonClick(CompareFieldButtonEventArgs e)
        {
            try
            {
                // With no subscriber the delegate is null and nothing is called. A handler's
                // failure is shown, so the user does not take the click as done.
                if (m_bClick != null)
                    m_bClick(this, e);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// As in OnButtonClick, a failing handler's message is shown in a message box and is not
        /// rethrown.
        /// </summary>
        protected virtual void OnButtonDoubleClick(CompareFieldButtonEventArgs e)
        {
            try
            {
                if (m_bDblClick != null)
                    m_bDblClick(this, e);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
        #endregion

        /// <summary>
        /// InitializeComponent must run before any property setter, because those setters use the
        /// text boxes, buttons and tooltip it creates.
        /// </summary>
        public CompareFieldControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Centres the button panel and gives each box the width left on its side. At the minimum
        /// Width of 350 with the 82-wide panel, half is 175 and half2 is 41, so the panel starts at
        /// 134, each box is 130 wide and the right box starts at 216.
        /// </summary>
        private void CompareFieldControl_Resize(object sender, EventArgs e)
        {
            int half = this.Width / 2;
            int half2 = panel1.Width / 2;
            int newLeft = half - half2;
            panel1.Left = newLeft;
            txtLeft.Width = half - half2 - 4;
            txtRight.Width = txtLeft.Width;
            txtLeft.Left = 2;
            txtRight.Left = panel1.Left + panel1.Width;
            m_LeftLocationForRightHandLabel = txtRight.Left;
        }

        private void bDirectionLeft_Click(object sender, EventArgs e)
        {
            DateTime d = System.DateTime.Now;

            // Double-click detection is manual. It measures the milliseconds since the last arrow
            // click against the system double-click time. For example, with a 500 ms setting, a
            // second click 300 ms later takes the else branch. clickTime is shared by both arrows,
            // so the second click counts only on the arrow that took the first: a left click
            // followed quickly by a right click is a single click on the right.
            if (d.Subtract(clickTime).Ticks / System.TimeSpan.TicksPerMillisecond > System.Windows.Forms.SystemInformation.DoubleClickTime || direction != Direction.Left)
            {

                // The right text is copied in only while the left box still holds one of the two
                // loaded values. With originals "A" and "B", a left box showing "A" becomes "B",
                // but one the user changed to "C" is kept and sent as is.
                if (!(txtLeft.Text != m_OriginalLeftValue && txtLeft.Text != m_OriginalRightValue))
                {
                    txtLeft.Text = txtRight.Text ?? "";
                }
                // Set explicitly so the event carries the box text whichever branch ran.
                m_LeftValue = txtLeft.Text;

                bDirectionLeft.BackColor = System.Drawing.SystemColors.ControlDark;
                bDirectionRight.BackColor = System.Drawing.SystemColors.Control;
                direction = Direction.Left;

                CompareFieldButtonEventArgs ea = new CompareFieldButtonEventArgs(direction, false, this.m_LeftValue, this.m_QBListID, this.m_GMC1RecID, this.m_QBEditSequence, this.m_bIsCustomer);
                OnButtonClick(ea);
            }
            else
            {
                // A double click changes no text and no highlight. It only raises
                // ButtonDoubleClick with the value stored by the preceding single click or by
                // later edits.
                CompareFieldButtonEventArgs ea;
                ea = new CompareFieldButtonEventArgs(direction, true, this.m_LeftValue, this.m_QBListID, this.m_GMC1RecID, this.m_QBEditSequence, this.m_bIsCustomer);
                OnButtonDoubleClick(ea);
            }
            // Stamped after either branch, so a third quick click on the same arrow counts as
            // another double click.
            clickTime = System.DateTime.Now;
        }

        private void CompareFieldControl_Load(object sender, EventArgs e)
        {
            bDirectionRight.BackColor = System.Drawing.SystemColors.Control;
            bDirectionLeft.BackColor = System.Drawing.SystemColors.Control;
            direction = Direction.None;
        }

        /// <summary>
        /// Restores the originals without raising ButtonClick.
        /// </summary>
        public void Reset()
        {
            Reset(false);
        }
        /// <summary>
        /// Writing the originals back fires the TextChanged handlers, which reset m_LeftValue and
        /// m_RightValue. The code below then repeats their colouring.
        /// </summary>
        private void Reset(bool bClick)
        {
            txtRight.Text = m_OriginalRightValue;
            txtLeft.Text = m_OriginalLeftValue;
            bDirectionLeft.BackColor = System.Drawing.SystemColors.Control;
            bDirectionRight.BackColor = System.Drawing.SystemColors.Control;
            direction = Direction.None;

            txtLeft.ForeColor = System.Drawing.Color.Black;
            txtRight.ForeColor = System.Drawing.Color.Black;

            if (txtLeft.Text != txtRight.Text)
            {
                txtLeft.BackColor = System.Drawing.Color.LightPink;
                txtRight.BackColor = System.Drawing.Color.LightPink;
                bDirectionLeft.Enabled = m_ForcedDirection != Direction.Right;
                bDirectionRight.Enabled = m_ForcedDirection != Direction.Left;

            }
            else
            {
                txtLeft.BackColor = txtRight.BackColor = System.Drawing.SystemColors.Window;
                // The text now equals the originals, so in this branch both arrows end up
                // disabled; when the originals match there is nothing to send either way.
                bDirectionRight.Enabled = (txtRight.Text != m_OriginalRightValue && m_ForcedDirection != Direction.Left);
                bDirectionLeft.Enabled = (txtLeft.Text != m_OriginalLeftValue && m_ForcedDirection != Direction.Right);

            }

            // The value here is null. The event is raised only when bClick is true, and both the
            // public Reset and the reset button pass false.
            CompareFieldButtonEventArgs ea = new CompareFieldButtonEventArgs(direction, false, null, this.m_QBListID, this.m_GMC1RecID, this.m_QBEditSequence, this.m_bIsCustomer);

            if (bClick)
                OnButtonClick(ea);
        }
        private void btnReset_Click(object sender, EventArgs e)
        {
            Reset();
        }


        #region TextBox Event Handlers

        private void btnReset_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on typing and on every Text change made in code, including from the value setters,
        /// the arrows and Reset. When the boxes differ, both turn pink and each arrow is enabled
        /// unless ForcedDirection names the other side.
        /// </summary>
        private void txtLeft_TextChanged(object sender, EventArgs e)
        {
            txtLeft.ForeColor = System.Drawing.Color.Black;
            txtRight.ForeColor = System.Drawing.Color.Black;

            m_LeftValue = txtLeft.Text;
            if (txtLeft.Text != txtRight.Text)
            {
                txtLeft.BackColor = System.Drawing.Color.LightPink;
                txtRight.BackColor = System.Drawing.Color.LightPink;
                bDirectionLeft.Enabled = m_ForcedDirection != Direction.Right;
                bDirectionRight.Enabled = m_ForcedDirection != Direction.Left;

            }
            else
            {
                // With equal boxes, an arrow stays enabled only if its side differs from its
                // original. With originals "A" and "B", typing "B" on the left keeps the left
                // arrow enabled because "B" differs from "A", and disables the right arrow.
                txtLeft.BackColor = txtRight.BackColor = System.Drawing.SystemColors.Window;
                bDirectionRight.Enabled = (txtRight.Text != m_OriginalRightValue && m_ForcedDirection!=Direction.Left);
                bDirectionLeft.Enabled = (txtLeft.Text != m_OriginalLeftValue && m_ForcedDirection!=Direction.Right);

            }
        }

        /// <summary>
        /// Mirror of txtLeft_TextChanged: only the stored field differs, and the colouring and
        /// enablement rules are the same.
        /// </summary>
        private void txtRight_TextChanged(object sender, EventArgs e)
        {
            txtLeft.ForeColor = System.Drawing.Color.Black;
            txtRight.ForeColor = System.Drawing.Color.Black;

            m_RightValue = txtRight.Text;
            if (txtLeft.Text != txtRight.Text)
            {
                txtLeft.BackColor = System.Drawing.Color.LightPink;
                txtRight.BackColor = System.Drawing.Color.LightPink;
                bDirectionLeft.Enabled = m_ForcedDirection != Direction.Right;
                bDirectionRight.Enabled = m_ForcedDirection != Direction.Left;

            }
            else
            {
                txtLeft.BackColor = txtRight.BackColor = System.Drawing.SystemColors.Window;
                bDirectionRight.Enabled = (txtRight.Text != m_OriginalRightValue && m_ForcedDirection != Direction.Left);
                bDirectionLeft.Enabled = (txtLeft.Text != m_OriginalLeftValue && m_ForcedDirection != Direction.Right);

            }
        }

        /// <summary>
        /// Mirror of bDirectionLeft_Click for the right side. It uses the same timing test with
        /// direction Right, then copies the left text over a right box that still holds a loaded
        /// value.
        /// </summary>
        private void bDirectionRight_Click(object sender, EventArgs e)
        {
            System.DateTime d = System.DateTime.Now;



            if (d.Subtract(clickTime).Ticks / System.TimeSpan.TicksPerMillisecond > System.Windows.Forms.SystemInformation.DoubleClickTime || direction != Direction.Right)
            {
                if (!(txtRight.Text != m_OriginalLeftValue && txtRight.Text != m_OriginalRightValue))
                {
                    txtRight.Text = txtLeft.Text ?? "";
                }
                m_RightValue = txtRight.Text;
                bDirectionLeft.BackColor = System.Drawing.SystemColors.Control;
                bDirectionRight.BackColor = System.Drawing.SystemColors.ControlDark;
                direction = Direction.Right;
                CompareFieldButtonEventArgs ea = new CompareFieldButtonEventArgs(direction, false, this.m_RightValue, this.m_QBListID, this.m_GMC1RecID, this.m_QBEditSequence, this.m_bIsCustomer);
                OnButtonClick(ea);
            }
            else
            {
                CompareFieldButtonEventArgs ea;
                ea = new CompareFieldButtonEventArgs(direction, true, this.m_RightValue, this.m_QBListID, this.m_GMC1RecID, this.m_QBEditSequence, this.m_bIsCustomer);
                OnButtonDoubleClick(ea);
            }
            clickTime = System.DateTime.Now;

        }
        #endregion


 
    }
}
