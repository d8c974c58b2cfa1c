using System;
using System.ComponentModel;
using System.Windows.Forms;
using IXRORA.WirelessHARTNetComm;

namespace IXRORA.WirelessHARTNetComm.UI.Forms
{
    public partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources =
                        new System.ComponentModel.ComponentResourceManager(
                            typeof(MainForm));
            this.brandingPanel = new System.Windows.Forms.Panel();
            this.renbeToLogoPictureBox = new System.Windows.Forms.PictureBox();
            this.productLogoPictureBox = new System.Windows.Forms.PictureBox();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.exitToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.startToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.stopToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.settingsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.brandingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.renbeToLogoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.productLogoPictureBox)).BeginInit();
            this.mainToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // brandingPanel
            // 
            this.brandingPanel.BackColor = System.Drawing.Color.White;
            this.brandingPanel.Controls.Add(this.renbeToLogoPictureBox);
            this.brandingPanel.Controls.Add(this.productLogoPictureBox);
            this.brandingPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.brandingPanel.Location = new System.Drawing.Point(0, 0);
            this.brandingPanel.Name = "brandingPanel";
            this.brandingPanel.Size = new System.Drawing.Size(647, 60);
            this.brandingPanel.TabIndex = 0;
            // 
            // renbeToLogoPictureBox
            // 
            this.renbeToLogoPictureBox.Image = global::IXRORA.WirelessHARTNetComm.Properties.Resources.RenbeTo_Logo_Reverse;
            this.renbeToLogoPictureBox.Location = new System.Drawing.Point(0, 0);
            this.renbeToLogoPictureBox.Name = "renbeToLogoPictureBox";
            this.renbeToLogoPictureBox.Size = new System.Drawing.Size(153, 60);
            this.renbeToLogoPictureBox.TabIndex = 0;
            this.renbeToLogoPictureBox.TabStop = false;
            // 
            // productLogoPictureBox
            // 
            this.productLogoPictureBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.productLogoPictureBox.Image = global::IXRORA.WirelessHARTNetComm.Properties.Resources.WirelessHART_Logo;
            this.productLogoPictureBox.Location = new System.Drawing.Point(347, 0);
            this.productLogoPictureBox.Name = "productLogoPictureBox";
            this.productLogoPictureBox.Size = new System.Drawing.Size(300, 60);
            this.productLogoPictureBox.TabIndex = 1;
            this.productLogoPictureBox.TabStop = false;
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripButton,
            this.startToolStripButton,
            this.stopToolStripButton,
            this.refreshToolStripButton,
            this.settingsToolStripButton});
            this.mainToolStrip.Location = new System.Drawing.Point(0, 60);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.Size = new System.Drawing.Size(647, 25);
            this.mainToolStrip.TabIndex = 1;
            // 
            // mainTabControl
            // 
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.Location = new System.Drawing.Point(0, 85);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Size = new System.Drawing.Size(647, 289);
            this.mainTabControl.TabIndex = 2;
            // 
            // exitToolStripButton
            // 
            this.exitToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.exitToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("exitToolStripButton.Image")));
            this.exitToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exitToolStripButton.Name = "exitToolStripButton";
            this.exitToolStripButton.Size = new System.Drawing.Size(29, 22);
            this.exitToolStripButton.Text = "Exit";
            this.exitToolStripButton.Click += new System.EventHandler(this.exitToolStripButton_Click);
            // 
            // startToolStripButton
            // 
            this.startToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.startToolStripButton.Image = global::IXRORA.WirelessHARTNetComm.Properties.Resources.StartIcon;
            this.startToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.startToolStripButton.Name = "startToolStripButton";
            this.startToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.startToolStripButton.Text = "Start Polling";
            this.startToolStripButton.Click += new System.EventHandler(this.startToolStripButton_Click);
            // 
            // stopToolStripButton
            // 
            this.stopToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stopToolStripButton.Enabled = false;
            this.stopToolStripButton.Image = global::IXRORA.WirelessHARTNetComm.Properties.Resources.StopIcon;
            this.stopToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stopToolStripButton.Name = "stopToolStripButton";
            this.stopToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.stopToolStripButton.Text = "Stop Polling";
            this.stopToolStripButton.Click += new System.EventHandler(this.stopToolStripButton_Click);
            // 
            // refreshToolStripButton
            // 
            this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshToolStripButton.Image = global::IXRORA.WirelessHARTNetComm.Properties.Resources.RefreshIcon;
            this.refreshToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshToolStripButton.Name = "refreshToolStripButton";
            this.refreshToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.refreshToolStripButton.Text = "Refresh Network View";
            this.refreshToolStripButton.Click += new System.EventHandler(this.refreshToolStripButton_Click);
            // 
            // settingsToolStripButton
            // 
            this.settingsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.settingsToolStripButton.Image = global::IXRORA.WirelessHARTNetComm.Properties.Resources.SettingsIcon;
            this.settingsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.settingsToolStripButton.Name = "settingsToolStripButton";
            this.settingsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.settingsToolStripButton.Text = "Settings";
            this.settingsToolStripButton.Click += new System.EventHandler(this.settingsToolStripButton_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(647, 374);
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.brandingPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "RenbeTo";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.brandingPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.renbeToLogoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.productLogoPictureBox)).EndInit();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IContainer components;
        private Panel brandingPanel;
        private PictureBox renbeToLogoPictureBox;
        private PictureBox productLogoPictureBox;
        private ToolStrip mainToolStrip;
        private ToolStripButton exitToolStripButton;
        private ToolStripButton startToolStripButton;
        private ToolStripButton stopToolStripButton;
        private ToolStripButton refreshToolStripButton;
        private ToolStripButton settingsToolStripButton;
        private TabControl mainTabControl;
    }
}
