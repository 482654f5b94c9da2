/*
 * Pairs a Splitter with a PictureBox that toggles it between two positions. Register stores both
 * in a static list and wires the picture's Click and the splitter's SplitterMoved. UpdateStatus
 * runs on register and after each move; it recomputes the collapsed flag, swaps the icon and
 * records the position. A click then moves the splitter to either the saved position or the fixed
 * one, depending on that flag.
 */
using System;
using LumenWorks.Framework.IO.Csv;
using System.Data;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

internal sealed class SplitterToggle
{
    static List<SplitterEntry> splitter_controls = new List<SplitterEntry>();

    /// <summary>
    /// inImages needs at least two bitmaps: index 0 is shown when collapsed and index 1 otherwise.
    /// </summary>
    public static void Register(Splitter inSplitter, PictureBox inPictureBox, Bitmap[] inImages, int inMinSplitterPosition, Func<int> inSplitterPositionFunction)
    {
        SplitterEntry ic = new SplitterEntry();
        ic.SetSplitter(inSplitter);
        ic.SetPictureBox(inPictureBox);
        ic.SetExpandedPosition(inMinSplitterPosition);
        ic.SetImages(inImages);
        ic.SetSizeProvider(inSplitterPositionFunction);

        // Registering the same splitter or picture twice adds a second entry, but lookups use
        // First and so always find the earlier one.
        splitter_controls.Add(ic);

        //----------------------------------
        // PictureBox Event
        //----------------------------------
        inPictureBox.Click += new EventHandler(EventShiftClicked);

        //----------------------------------
        // Splitter Event
        //----------------------------------
        inSplitter.SplitterMoved += new SplitterEventHandler(EventSplitterMoved);

        //----------------------------------
        // Change Status Method
        //----------------------------------
        UpdateStatus(inSplitter);
    }

    static void UpdateStatus(Splitter inSplitter)
    {
        // First throws InvalidOperationException for a splitter that was never registered.
        SplitterEntry ic = splitter_controls.First(arg => arg.GetSplitter() == inSplitter);
        // Example: with expanded position 200, a provider returning 350 marks the entry collapsed,
        // shows image 0 and saves the current SplitPosition. A result of 200 or less clears the
        // flag and keeps the saved value.
        ic.SetCollapsed(ic.GetSizeProvider()() > ic.GetExpandedPosition());
        ic.GetPictureBox().Image = ic.GetCollapsed() ? ic.GetImages()[0] : ic.GetImages()[1];
        if (ic.GetCollapsed())
        {
            ic.SetSavedPosition(ic.GetSplitter().SplitPosition);
        }
    }

    #region Event Method

    static void EventShiftClicked(object in_sender, EventArgs inEvent)
    {
        SplitterEntry ic = splitter_controls.First(arg => (object)arg.GetPictureBox() == in_sender);

        // When not collapsed, the splitter returns to the position saved by the last collapsed
        // update or click.
        if (!ic.GetCollapsed())
        {
            ic.GetSplitter().SplitPosition = ic.GetSavedPosition();
        }
        else
        {
            // Otherwise it jumps to the fixed position, and the position it left is saved for the
            // next click.
            int lastSpliterPosition = ic.GetSplitter().SplitPosition;
            ic.GetSplitter().SplitPosition = ic.GetExpandedPosition();
            ic.SetSavedPosition(lastSpliterPosition);
        }
    }

    static void EventSplitterMoved(object in_sender, SplitterEventArgs inEvent)
    {
        UpdateStatus((Splitter)in_sender);
    }
    #endregion

    private sealed class SplitterEntry
    {
        private PictureBox pictureBox;
        private Splitter splitter;
        private bool collapsed;
        private int savedPosition;
        private int expandedPosition;
        private Bitmap[] images;
        private Func<int> sizeProvider;

        public PictureBox GetPictureBox()
        {
            return this.pictureBox;
        }

        public void SetPictureBox(PictureBox value)
        {
            this.pictureBox = value;
        }

        public Splitter GetSplitter()
        {
            return this.splitter;
        }

        public void SetSplitter(Splitter value)
        {
            this.splitter = value;
        }

        public bool GetCollapsed()
        {
            return this.collapsed;
        }

        public void SetCollapsed(bool value)
        {
            this.collapsed = value;
        }

        public int GetSavedPosition()
        {
            return this.savedPosition;
        }

        public void SetSavedPosition(int value)
        {
            this.savedPosition = value;
        }

        public int GetExpandedPosition()
        {
            return this.expandedPosition;
        }

        public void SetExpandedPosition(int value)
        {
            this.expandedPosition = value;
        }

        public Bitmap[] GetImages()
        {
            return this.images;
        }

        public void SetImages(Bitmap[] value)
        {
            this.images = value;
        }

        public Func<int> GetSizeProvider()
        {
            return this.sizeProvider;
        }

        public void SetSizeProvider(Func<int> value)
        {
            this.sizeProvider = value;
        }
    }
}
