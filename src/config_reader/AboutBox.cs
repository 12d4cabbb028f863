/*
 * Shows a fixed dialog titled with the running assembly's product name, listing that name and the
 * assembly version; OK closes it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace allatro
{
    public class AboutBox : Form
    {
        private Label ProductLabel;
        private Button OKBtn;

        public AboutBox()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The assembly must carry a product attribute, or reading Product throws a
            // NullReferenceException.
            string sProduct = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
            Text = "About " + sProduct;
            ProductLabel.Text = sProduct + "\nVersion " + assembly.GetName().Version;
        }

        private void InitializeComponent()
        {
            this.ProductLabel = new System.Windows.Forms.Label();
            this.OKBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ProductLabel
            // 
            this.ProductLabel.Location = new System.Drawing.Point(12, 12);
            this.ProductLabel.Name = "ProductLabel";
            this.ProductLabel.Size = new System.Drawing.Size(320, 40);
            this.ProductLabel.TabIndex = 0;
            // 
            // OKBtn
            // 
            this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKBtn.Location = new System.Drawing.Point(257, 60);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 1;
            this.OKBtn.Text = "OK";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // AboutBox
            // 
            this.AcceptButton = this.OKBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 95);
            this.Controls.Add(this.ProductLabel);
            this.Controls.Add(this.OKBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        void OKBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
