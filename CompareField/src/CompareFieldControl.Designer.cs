namespace CompareField
{
    partial class CompareFieldControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompareFieldControl));
            this.bDirectionLeft = new System.Windows.Forms.Button();
            this.bDirectionRight = new System.Windows.Forms.Button();
            this.txtLeft = new System.Windows.Forms.TextBox();
            this.txtRight = new System.Windows.Forms.TextBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bDirectionLeft
            // 
            this.bDirectionLeft.Font = new System.Drawing.Font("Arial Black", 9.75F, System.Drawing.FontStyle.Bold);
            this.bDirectionLeft.Location = new System.Drawing.Point(0, 0);
            this.bDirectionLeft.Name = "bDirectionLeft";
            this.bDirectionLeft.Size = new System.Drawing.Size(26, 26);
            this.bDirectionLeft.TabIndex = 1;
            this.bDirectionLeft.Text = "◄";
            this.bDirectionLeft.UseVisualStyleBackColor = true;
            this.bDirectionLeft.Click += new System.EventHandler(this.bDirectionLeft_Click);
            // 
            // bDirectionRight
            // 
            this.bDirectionRight.Font = new System.Drawing.Font("Arial Black", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDirectionRight.Location = new System.Drawing.Point(56, 0);
            this.bDirectionRight.Name = "bDirectionRight";
            this.bDirectionRight.Size = new System.Drawing.Size(26, 26);
            this.bDirectionRight.TabIndex = 3;
            this.bDirectionRight.Text = "►";
            this.bDirectionRight.UseVisualStyleBackColor = true;
            this.bDirectionRight.Click += new System.EventHandler(this.bDirectionRight_Click);
            // 
            // txtLeft
            // 
            this.txtLeft.Location = new System.Drawing.Point(3, 2);
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.Size = new System.Drawing.Size(165, 20);
            this.txtLeft.TabIndex = 0;
            this.txtLeft.TextChanged += new System.EventHandler(this.txtLeft_TextChanged);
            // 
            // txtRight
            // 
            this.txtRight.Location = new System.Drawing.Point(279, 2);
            this.txtRight.Name = "txtRight";
            this.txtRight.Size = new System.Drawing.Size(168, 20);
            this.txtRight.TabIndex = 4;
            this.txtRight.TextChanged += new System.EventHandler(this.txtRight_TextChanged);
            // 
            // btnReset
            // 
            this.btnReset.Image = ((System.Drawing.Image)(resources.GetObject("btnReset.Image")));
            this.btnReset.Location = new System.Drawing.Point(26, 0);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(30, 26);
            this.btnReset.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnReset, "Reset the values to the original values.");
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.DoubleClick += new System.EventHandler(this.btnReset_DoubleClick);
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bDirectionLeft);
            this.panel1.Controls.Add(this.btnReset);
            this.panel1.Controls.Add(this.bDirectionRight);
            this.panel1.Location = new System.Drawing.Point(184, -1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(82, 26);
            this.panel1.TabIndex = 5;
            // 
            // CompareFieldControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtRight);
            this.Controls.Add(this.txtLeft);
            this.MinimumSize = new System.Drawing.Size(350, 26);
            this.Name = "CompareFieldControl";
            this.Size = new System.Drawing.Size(348, 24);
            this.Load += new System.EventHandler(this.CompareFieldControl_Load);
            this.Resize += new System.EventHandler(this.CompareFieldControl_Resize);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button bDirectionLeft;
        private System.Windows.Forms.Button bDirectionRight;
        public System.Windows.Forms.TextBox txtLeft;
        public System.Windows.Forms.TextBox txtRight;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip1;

    }
}
