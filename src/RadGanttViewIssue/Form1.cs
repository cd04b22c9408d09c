/*
 * Builds a demo form holding a RadGanttView with a fixed timeline, two summary tasks with linked
 * subtasks, thirty childless extra tasks and Title/Start/End columns. Every item is a CustomTask.
 * An ItemElementCreating handler gives leaf tasks with HandleColor set a
 * MyGanttViewTaskItemElement with a one-day split in the graphical view, so their bars draw red
 * for the first day and blue after. The constructor calls InitializeComponent first because it
 * creates radGanttView1, which every later step uses.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace RadGanttViewIssue
{
    public partial class Form1 : Form
    {
        #region api

        public Form1()
        {
            InitializeComponent();
            InitializeTimeLine();
            InitializeData();
            InitializeDataForScrollBar();
            InitializeColumns();
            InitializeEvent();

        }

        private void InitializeTimeLine()
        {
            // The timeline from Oct 9 to Dec 10, 2010 covers every task date, which fall between
            // Oct 10 and Oct 18.
            radGanttView1.GanttViewElement.GraphicalViewElement.TimelineStart = new DateTime(2010, 10, 9);
            radGanttView1.GanttViewElement.GraphicalViewElement.TimelineEnd = new DateTime(2010, 12, 10);
        }

        private void InitializeData()
        {
            // Summary tasks have child items, so the handler's leaf check leaves their bars at the
            // default.
            CustomTask summaryTask1 = new CustomTask()
            {
                Start = new DateTime(2010, 10, 10),
                End = new DateTime(2010, 10, 15),
                Progress = 30,
                Title = "Summary task.1. title"
            };

            // With a one-day split this two-day task draws half red and half blue, and
            // Sub-task.1.2, three days long, draws one third red.
            CustomTask subTask11 = new CustomTask()
            {
                Start = new DateTime(2010, 10, 10),
                End = new DateTime(2010, 10, 12),
                Progress = 10,
                Title = "Sub-task.1.1 title",
                HandleColor = true

            };

            CustomTask subTask12 = new CustomTask()
            {
                Start = new DateTime(2010, 10, 12),
                End = new DateTime(2010, 10, 15),
                Progress = 20,
                Title = "Sub-task.1.2 title",
                HandleColor = true

            };

            summaryTask1.Items.Add(subTask11);
            summaryTask1.Items.Add(subTask12);

            this.radGanttView1.Items.Add(summaryTask1);

            CustomTask summaryTask2 = new CustomTask()
            {
                Start = new DateTime(2010, 10, 12),
                End = new DateTime(2010, 10, 18),
                Progress = 40,
                Title = "Summary task.2. title"
            };

            // This task lasts exactly one day, which is not more than the one-day split, so its
            // custom bar is drawn all red.
            CustomTask subTask21 = new CustomTask()
            {
                Start = new DateTime(2010, 10, 12),
                End = new DateTime(2010, 10, 13),
                Progress = 10,
                Title = "Sub-task.2.1 title",
                HandleColor = true

            };


            // Without HandleColor this task keeps the default bar.
            CustomTask subTask22 = new CustomTask()
            {
                Start = new DateTime(2010, 10, 13),
                End = new DateTime(2010, 10, 18),
                Progress = 30,
                Title = "Sub-task.2.2 title"
            };


            subTask21.HandleColor = true;


            // Start equals End, giving a zero-length task, and without HandleColor it uses the
            // default element.
            CustomTask subTask23 = new CustomTask()
            {
                Start = new DateTime(2010, 10, 18),
                End = new DateTime(2010, 10, 18),
                Title = "Sub-task.2.3 title"
            };

            summaryTask2.Items.Add(subTask21);
            summaryTask2.Items.Add(subTask22);
            summaryTask2.Items.Add(subTask23);


            this.radGanttView1.Items.Add(summaryTask2);


            // Links refer to tasks already added to the view. FinishToStart joins one task's end
            // to the next one's start, and StartToStart joins their starts.
            var link1 = new GanttViewLinkDataItem();
            link1.StartItem = subTask11;
            link1.EndItem = subTask12;
            link1.LinkType = TasksLinkType.FinishToStart;
            this.radGanttView1.Links.Add(link1);

            var link2 = new GanttViewLinkDataItem();
            link2.StartItem = subTask21;
            link2.EndItem = subTask22;
            link2.LinkType = TasksLinkType.StartToStart;
            this.radGanttView1.Links.Add(link2);

            var link3 = new GanttViewLinkDataItem();
            link3.StartItem = subTask22;
            link3.EndItem = subTask23;
            link3.LinkType = TasksLinkType.FinishToStart;
            this.radGanttView1.Links.Add(link3);
        }


        private void InitializeDataForScrollBar()
        {
            // Thirty extra childless tasks, titled 1 to 30, lengthen the list, and since
            // HandleColor stays false they keep default bars.
            for (int i = 1; i <= 30; i++)
            {
                CustomTask summaryTask = new CustomTask()
                {
                    Start = new DateTime(2010, 10, 12),
                    End = new DateTime(2010, 10, 18),
                    Progress = 40,
                    Title = $"Summary Task :: {i}"
                };

                this.radGanttView1.Items.Add(summaryTask);
            }
        }

        private void InitializeColumns()
        {
            // Each column's string names the data item property it shows.
            GanttViewTextViewColumn firstColumn = new GanttViewTextViewColumn("Title");

            GanttViewTextViewColumn secondColumn = new GanttViewTextViewColumn("Start");
            GanttViewTextViewColumn thirdColumn = new GanttViewTextViewColumn("End");

            this.radGanttView1.GanttViewElement.Columns.Add(firstColumn);
            this.radGanttView1.GanttViewElement.Columns.Add(secondColumn);
            this.radGanttView1.GanttViewElement.Columns.Add(thirdColumn);
        }

        private void InitializeEvent()
        {
            // The handler decides which row element the view builds for each item.
            this.radGanttView1.ItemElementCreating += RadGanttView1_ItemElementCreating;
        }




        private void RadGanttView1_ItemElementCreating(object sender, GanttViewItemElementCreatingEventArgs e)
        {
            // The direct cast assumes every item in the view is a CustomTask, which holds for all
            // items this form adds.
            CustomTask customTask = (CustomTask)e.Item;

            // Only leaf tasks with HandleColor set get the custom element, and only in the
            // graphical view. In the text view, ViewElement is another type and the default
            // element stays.
            if (e.Item.Items.Count == 0 && e.ViewElement is GanttViewGraphicalViewElement && customTask.HandleColor)
            {
                // The 1 is the day count, so bars longer than one day are split at the one-day
                // mark.
                e.ItemElement = new MyGanttViewTaskItemElement(e.ViewElement as GanttViewGraphicalViewElement, 1);
            }
        }

        #endregion
        #region dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null here because InitializeComponent never assigns it, and the
            // check skips the call in that case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.radGanttView1 = new Telerik.WinControls.UI.RadGanttView();
            ((System.ComponentModel.ISupportInitialize)(this.radGanttView1)).BeginInit();
            this.SuspendLayout();
            // 
            // radGanttView1
            // 
            this.radGanttView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGanttView1.Location = new System.Drawing.Point(0, 0);
            this.radGanttView1.Name = "radGanttView1";
            this.radGanttView1.Size = new System.Drawing.Size(800, 450);
            this.radGanttView1.SplitterWidth = 7;
            this.radGanttView1.TabIndex = 0;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.radGanttView1);
            this.Name = "Form1";
            this.Text = "Form1";
            ((System.ComponentModel.ISupportInitialize)(this.radGanttView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private Telerik.WinControls.UI.RadGanttView radGanttView1;
        private IContainer components = null;
    }
}
