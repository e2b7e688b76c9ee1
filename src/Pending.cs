/*
 * Lists the recipients of queued messages that have not been sent yet and lets the user cancel
 * one. The caller must set timers before showing the form. Each activation rebuilds the list from
 * timers, and Delete maps the selected row back to its entry in timers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DelayedSMSSender_CF2
{
    public class Pending : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private MenuItem menuItem_Pending_Done;
        private ListView listView_pending;
        private MenuItem menuItem_delete;
        /// <summary>
        /// Must be assigned before the form is shown, because draw reads it on activation.
        /// </summary>
        public List<delaytimer> timers;
        
        public Pending()
		{
			InitializeComponent();
		}

        private void menuItem_Pending_Done_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void draw()
        {
            this.listView_pending.Clear();
            this.listView_pending.Width = this.Width;
            this.listView_pending.Height = this.Height;
            if (timers.Count == 0)
            {
                this.listView_pending.Items.Add(new ListViewItem("no SMSs pending"));
                this.menuItem_delete.Enabled = false;
            }
            else
            {
                foreach (delaytimer timer in timers)
                {
                    // Entries that already fired stay in the list but are inactive and are
                    // skipped, so row numbers can differ from list indices.
                    if (timer.active)
                    {
                        this.listView_pending.Items.Add(new ListViewItem(timer.recipient));
                    }
                }
                this.menuItem_delete.Enabled = true;
            }
        }

        private void Pending_Activated(object sender, EventArgs e)
        {
            this.draw();
        }

        private void menuItem_delete_Click(object sender, EventArgs e)
        {
            if (listView_pending.SelectedIndices.Count == 0)
            {
                return;
            }
            int selected = listView_pending.SelectedIndices[0];
            int index = 0;
            // Counts down the selected row over active entries only, since selected is decremented
            // only when active is true. Example: for entries inactive, active, active with row 1
            // selected, the loop stops at index 2.
            for (; index < timers.Count; index++)
            {
                if (timers[index].active && selected-- == 0)
                {
                    break;
                }
            }
            if (index >= timers.Count)
            {
                return;
            }
            // The timer is disabled before removal so it cannot tick and send later.
            timers[index].timer.Enabled = false;
            timers[index].active = false;
            timers.RemoveAt(index);
            this.draw();
        }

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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem_Pending_Done = new System.Windows.Forms.MenuItem();
            this.listView_pending = new System.Windows.Forms.ListView();
            this.menuItem_delete = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem_Pending_Done);
            this.mainMenu1.MenuItems.Add(this.menuItem_delete);
            // 
            // menuItem_Pending_Done
            // 
            this.menuItem_Pending_Done.Text = "Done";
            this.menuItem_Pending_Done.Click += new System.EventHandler(this.menuItem_Pending_Done_Click);
            // 
            // listView_pending
            // 
            this.listView_pending.Font = new System.Drawing.Font("Nina", 9F, System.Drawing.FontStyle.Regular);
            this.listView_pending.FullRowSelect = true;
            this.listView_pending.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView_pending.Location = new System.Drawing.Point(-3, 3);
            this.listView_pending.Name = "listView_pending";
            this.listView_pending.Size = new System.Drawing.Size(179, 174);
            this.listView_pending.TabIndex = 0;
            this.listView_pending.View = System.Windows.Forms.View.List;
            // 
            // menuItem_delete
            // 
            this.menuItem_delete.Text = "Delete";
            this.menuItem_delete.Click += new System.EventHandler(this.menuItem_delete_Click);
            // 
            // Pending
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(176, 180);
            this.Controls.Add(this.listView_pending);
            this.Menu = this.mainMenu1;
            this.Name = "Pending";
            this.Text = "Pending SMSs";
            this.Activated += new System.EventHandler(this.Pending_Activated);
            this.ResumeLayout(false);
        }
    }
}
