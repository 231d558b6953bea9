/*
 * A user control that lists actions as clickable links in a white panel laid out top-down without
 * wrapping. AddLink wraps each action in a LinkLabel whose Tag holds the action and whose link
 * span covers the whole text. Clicking a link runs that action's Execute.
 */
using System.Windows.Forms;

namespace melteNor.HE2 {
	public class LinkList : System.Windows.Forms.UserControl {
		private System.ComponentModel.IContainer components;
		private FlowLayoutPanel panelLinks;
		
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
    		{
	            components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
            this.panelLinks = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // panelLinks
            // 
            this.panelLinks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLinks.AutoSize = true;
            this.panelLinks.BackColor = System.Drawing.Color.White;
            this.panelLinks.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelLinks.Location = new System.Drawing.Point(6, 28);
            this.panelLinks.Name = "panelLinks";
            this.panelLinks.Padding = new System.Windows.Forms.Padding(5);
            this.panelLinks.Size = new System.Drawing.Size(127, 19);
            this.panelLinks.TabIndex = 0;
            this.panelLinks.WrapContents = false;
            // 
            // LinkList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.panelLinks);
            this.Name = "LinkList";
            this.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.Size = new System.Drawing.Size(139, 121);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        public LinkList()
        {
            InitializeComponent();
        }

        public void AddLink(ActionBase action)
        {
            AddLink(action, action.Text);
        }

        public void AddLink(ActionBase action, string text)
        {
            // A null action adds no link.
            if (action == null)
                return;
            LinkLabel link = new LinkLabel();
            link.Text = text;
            link.Tag = action;
            link.Links.Add(0, text.Length);
            link.LinkClicked += new LinkLabelLinkClickedEventHandler(DoLink_Click);
            panelLinks.Controls.Add(link);
        }

        void DoLink_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel link = sender as LinkLabel;
            // Links added here carry no tag of their own, so the action comes from the label's
            // Tag. A tag that is not an action makes the click do nothing.
            ActionBase action = (e.Link.Tag ?? (link != null ? link.Tag : null)) as ActionBase;
            if (action == null)
                return;
            action.Execute();
        }
	}
}
