using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IXRORA.WirelessHARTNetComm.UI.Forms
{
    public partial class SettingsForm
    {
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
            this.gatewayIpAddressLabel = new System.Windows.Forms.Label();
            this.gatewayIpAddressTextBox = new System.Windows.Forms.TextBox();
            this.gatewayPortNoLabel = new System.Windows.Forms.Label();
            this.gatewayPortNoNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.gatewayPollDelayLabel = new System.Windows.Forms.Label();
            this.gatewayPollDelayNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.gatewayTimeoutLabel = new System.Windows.Forms.Label();
            this.gatewayTimeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.chartTotalTimeLabel = new System.Windows.Forms.Label();
            this.chartTotalTimeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.networkViewBackgroundImagePathLabel = new System.Windows.Forms.Label();
            this.networkViewBackgroundImagePathTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gatewayPortNoNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gatewayPollDelayNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gatewayTimeoutNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTotalTimeNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // gatewayIpAddressLabel
            // 
            this.gatewayIpAddressLabel.AutoSize = true;
            this.gatewayIpAddressLabel.Location = new System.Drawing.Point(12, 18);
            this.gatewayIpAddressLabel.Name = "gatewayIpAddressLabel";
            this.gatewayIpAddressLabel.TabIndex = 0;
            this.gatewayIpAddressLabel.Text = "Gateway IP address:";
            // 
            // gatewayIpAddressTextBox
            // 
            this.gatewayIpAddressTextBox.Location = new System.Drawing.Point(200, 15);
            this.gatewayIpAddressTextBox.Name = "gatewayIpAddressTextBox";
            this.gatewayIpAddressTextBox.Size = new System.Drawing.Size(260, 20);
            this.gatewayIpAddressTextBox.TabIndex = 1;
            // 
            // gatewayPortNoLabel
            // 
            this.gatewayPortNoLabel.AutoSize = true;
            this.gatewayPortNoLabel.Location = new System.Drawing.Point(12, 46);
            this.gatewayPortNoLabel.Name = "gatewayPortNoLabel";
            this.gatewayPortNoLabel.TabIndex = 2;
            this.gatewayPortNoLabel.Text = "Gateway port:";
            // 
            // gatewayPortNoNumericUpDown
            // 
            this.gatewayPortNoNumericUpDown.Location = new System.Drawing.Point(200, 43);
            this.gatewayPortNoNumericUpDown.Maximum = new decimal(new int[] {32767, 0, 0, 0});
            this.gatewayPortNoNumericUpDown.Minimum = new decimal(new int[] {0, 0, 0, 0});
            this.gatewayPortNoNumericUpDown.Name = "gatewayPortNoNumericUpDown";
            this.gatewayPortNoNumericUpDown.Size = new System.Drawing.Size(100, 20);
            this.gatewayPortNoNumericUpDown.TabIndex = 3;
            // 
            // gatewayPollDelayLabel
            // 
            this.gatewayPollDelayLabel.AutoSize = true;
            this.gatewayPollDelayLabel.Location = new System.Drawing.Point(12, 74);
            this.gatewayPollDelayLabel.Name = "gatewayPollDelayLabel";
            this.gatewayPollDelayLabel.TabIndex = 4;
            this.gatewayPollDelayLabel.Text = "Poll delay (ms):";
            // 
            // gatewayPollDelayNumericUpDown
            // 
            this.gatewayPollDelayNumericUpDown.Location = new System.Drawing.Point(200, 71);
            this.gatewayPollDelayNumericUpDown.Maximum = new decimal(new int[] {60000, 0, 0, 0});
            this.gatewayPollDelayNumericUpDown.Minimum = new decimal(new int[] {2000, 0, 0, 0});
            this.gatewayPollDelayNumericUpDown.Name = "gatewayPollDelayNumericUpDown";
            this.gatewayPollDelayNumericUpDown.Size = new System.Drawing.Size(100, 20);
            this.gatewayPollDelayNumericUpDown.TabIndex = 5;
            // 
            // gatewayTimeoutLabel
            // 
            this.gatewayTimeoutLabel.AutoSize = true;
            this.gatewayTimeoutLabel.Location = new System.Drawing.Point(12, 102);
            this.gatewayTimeoutLabel.Name = "gatewayTimeoutLabel";
            this.gatewayTimeoutLabel.TabIndex = 6;
            this.gatewayTimeoutLabel.Text = "Timeout (ms):";
            // 
            // gatewayTimeoutNumericUpDown
            // 
            this.gatewayTimeoutNumericUpDown.Location = new System.Drawing.Point(200, 99);
            this.gatewayTimeoutNumericUpDown.Maximum = new decimal(new int[] {2147483647, 0, 0, 0});
            this.gatewayTimeoutNumericUpDown.Minimum = new decimal(new int[] {0, 0, 0, 0});
            this.gatewayTimeoutNumericUpDown.Name = "gatewayTimeoutNumericUpDown";
            this.gatewayTimeoutNumericUpDown.Size = new System.Drawing.Size(100, 20);
            this.gatewayTimeoutNumericUpDown.TabIndex = 7;
            // 
            // chartTotalTimeLabel
            // 
            this.chartTotalTimeLabel.AutoSize = true;
            this.chartTotalTimeLabel.Location = new System.Drawing.Point(12, 130);
            this.chartTotalTimeLabel.Name = "chartTotalTimeLabel";
            this.chartTotalTimeLabel.TabIndex = 8;
            this.chartTotalTimeLabel.Text = "Chart time span (s):";
            // 
            // chartTotalTimeNumericUpDown
            // 
            this.chartTotalTimeNumericUpDown.Location = new System.Drawing.Point(200, 127);
            this.chartTotalTimeNumericUpDown.Maximum = new decimal(new int[] {86400, 0, 0, 0});
            this.chartTotalTimeNumericUpDown.Minimum = new decimal(new int[] {120, 0, 0, 0});
            this.chartTotalTimeNumericUpDown.Name = "chartTotalTimeNumericUpDown";
            this.chartTotalTimeNumericUpDown.Size = new System.Drawing.Size(100, 20);
            this.chartTotalTimeNumericUpDown.TabIndex = 9;
            // 
            // networkViewBackgroundImagePathLabel
            // 
            this.networkViewBackgroundImagePathLabel.AutoSize = true;
            this.networkViewBackgroundImagePathLabel.Location = new System.Drawing.Point(12, 158);
            this.networkViewBackgroundImagePathLabel.Name = "networkViewBackgroundImagePathLabel";
            this.networkViewBackgroundImagePathLabel.TabIndex = 10;
            this.networkViewBackgroundImagePathLabel.Text = "Network view background image:";
            // 
            // networkViewBackgroundImagePathTextBox
            // 
            this.networkViewBackgroundImagePathTextBox.Location = new System.Drawing.Point(200, 155);
            this.networkViewBackgroundImagePathTextBox.Name = "networkViewBackgroundImagePathTextBox";
            this.networkViewBackgroundImagePathTextBox.Size = new System.Drawing.Size(260, 20);
            this.networkViewBackgroundImagePathTextBox.TabIndex = 11;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(304, 190);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 12;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(385, 190);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 13;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(472, 225);
            this.Controls.Add(this.gatewayIpAddressLabel);
            this.Controls.Add(this.gatewayIpAddressTextBox);
            this.Controls.Add(this.gatewayPortNoLabel);
            this.Controls.Add(this.gatewayPortNoNumericUpDown);
            this.Controls.Add(this.gatewayPollDelayLabel);
            this.Controls.Add(this.gatewayPollDelayNumericUpDown);
            this.Controls.Add(this.gatewayTimeoutLabel);
            this.Controls.Add(this.gatewayTimeoutNumericUpDown);
            this.Controls.Add(this.chartTotalTimeLabel);
            this.Controls.Add(this.chartTotalTimeNumericUpDown);
            this.Controls.Add(this.networkViewBackgroundImagePathLabel);
            this.Controls.Add(this.networkViewBackgroundImagePathTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            ((System.ComponentModel.ISupportInitialize)(this.gatewayPortNoNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gatewayPollDelayNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gatewayTimeoutNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartTotalTimeNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IContainer components;
        private Label gatewayIpAddressLabel;
        private TextBox gatewayIpAddressTextBox;
        private Label gatewayPortNoLabel;
        private NumericUpDown gatewayPortNoNumericUpDown;
        private Label gatewayPollDelayLabel;
        private NumericUpDown gatewayPollDelayNumericUpDown;
        private Label gatewayTimeoutLabel;
        private NumericUpDown gatewayTimeoutNumericUpDown;
        private Label chartTotalTimeLabel;
        private NumericUpDown chartTotalTimeNumericUpDown;
        private Label networkViewBackgroundImagePathLabel;
        private TextBox networkViewBackgroundImagePathTextBox;
        private Button okButton;
        private Button cancelButton;
    }
}
