namespace Role_Test
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button Btn_Trigger_Relay;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Btn_Trigger_Relay = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Btn_Trigger_Relay
            // 
            this.Btn_Trigger_Relay.Location = new System.Drawing.Point(81, 48);
            this.Btn_Trigger_Relay.Name = "Btn_Trigger_Relay";
            this.Btn_Trigger_Relay.Size = new System.Drawing.Size(112, 23);
            this.Btn_Trigger_Relay.TabIndex = 0;
            this.Btn_Trigger_Relay.Text = "Trigger Relay";
            this.Btn_Trigger_Relay.UseVisualStyleBackColor = true;
            this.Btn_Trigger_Relay.Click += new System.EventHandler(this.Btn_Trigger_Relay_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(269, 129);
            this.Controls.Add(this.Btn_Trigger_Relay);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Röle Test";
            this.ResumeLayout(false);
        }
    }
}
