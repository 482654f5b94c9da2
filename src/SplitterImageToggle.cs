/*
 * Turns a picture box into a toggle for a splitter: a click moves the splitter to a fixed position
 * or back to a remembered one, and each splitter move re-evaluates the state and swaps the
 * picture. All pairs sit in one static list, and the static handlers find their pair by matching
 * the sender against each entry. Bind stores a pair, hooks both events and sets the starting
 * image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class SplitterImageToggle
{
	private sealed class ToggleBinding
	{
		private PictureBox imageBox;

		private Splitter splitter;

		private bool collapsed;

		private int lastPosition;

		private int collapsedPosition;

		/// <summary>
		/// Needs at least two images: index 0 is shown while the collapsed flag is set, index 1
		/// otherwise.
		/// </summary>
		private Bitmap[] images;

		/// <summary>
		/// Supplies the value compared with collapsedPosition; it need not be the splitter's
		/// SplitPosition.
		/// </summary>
		private Func<int> positionProvider;

		public PictureBox GetImageBox()
		{
			return this.imageBox;
		}

		public void SetImageBox(PictureBox value)
		{
			this.imageBox = value;
		}

		public Splitter GetSplitter()
		{
			return this.splitter;
		}

		public void SetSplitter(Splitter value)
		{
			this.splitter = value;
		}

		public bool IsCollapsed()
		{
			return this.collapsed;
		}

		public void SetCollapsed(bool value)
		{
			this.collapsed = value;
		}

		public int GetLastPosition()
		{
			return this.lastPosition;
		}

		public void SetLastPosition(int value)
		{
			this.lastPosition = value;
		}

		public int GetCollapsedPosition()
		{
			return this.collapsedPosition;
		}

		public void SetCollapsedPosition(int value)
		{
			this.collapsedPosition = value;
		}

		public Bitmap[] GetImages()
		{
			return this.images;
		}

		public void SetImages(Bitmap[] value)
		{
			this.images = value;
		}

		public Func<int> GetPositionProvider()
		{
			return this.positionProvider;
		}

		public void SetPositionProvider(Func<int> value)
		{
			this.positionProvider = value;
		}
	}

	private sealed class SplitterMatcher
	{
		public Splitter splitter;

		public bool MatchesSplitter(SplitterImageToggle.ToggleBinding binding)
		{
			return binding.GetSplitter() == this.splitter;
		}
	}

	private sealed class SenderMatcher
	{
		public object sender;

		public bool MatchesSender(SplitterImageToggle.ToggleBinding binding)
		{
			return binding.GetImageBox() == this.sender;
		}
	}

	private static List<SplitterImageToggle.ToggleBinding> bindings;

	static SplitterImageToggle()
	{
		SplitterImageToggle.bindings = new List<SplitterImageToggle.ToggleBinding>();
	}

	public static void Bind(Splitter splitter, PictureBox imageBox, Bitmap[] images, int collapsedPosition, Func<int> positionProvider)
	{
		SplitterImageToggle.ToggleBinding current = new SplitterImageToggle.ToggleBinding();
		current.SetSplitter(splitter);
		current.SetImageBox(imageBox);
		current.SetCollapsedPosition(collapsedPosition);
		current.SetImages(images);
		current.SetPositionProvider(positionProvider);
		SplitterImageToggle.bindings.Add(current);
		imageBox.Click += new EventHandler(SplitterImageToggle.OnImageClick);
		splitter.SplitterMoved += new SplitterEventHandler(SplitterImageToggle.OnSplitterMoved);
		SplitterImageToggle.UpdateState(splitter);
	}

	private static void UpdateState(Splitter splitter)
	{
		SplitterImageToggle.SplitterMatcher matcher = new SplitterImageToggle.SplitterMatcher();
		matcher.splitter = splitter;
		// First throws if no pair was bound for this splitter, and with two pairs on one splitter
		// only the earlier one is updated.
		SplitterImageToggle.ToggleBinding binding = SplitterImageToggle.bindings.First(new Func<SplitterImageToggle.ToggleBinding, bool>(matcher.MatchesSplitter));
		// Example: collapsedPosition 30 and a provider returning 200 set the flag, show image 0
		// and store the current SplitPosition as lastPosition; a provider returning 20 clears it
		// and shows image 1.
		binding.SetCollapsed(binding.GetPositionProvider().Invoke() > binding.GetCollapsedPosition());
		binding.GetImageBox().Image = (binding.IsCollapsed() ? binding.GetImages()[0] : binding.GetImages()[1]);
		if (binding.IsCollapsed())
		{
			binding.SetLastPosition(binding.GetSplitter().SplitPosition);
		}
	}

	private static void OnImageClick(object sender, EventArgs e)
	{
		SplitterImageToggle.SenderMatcher matcher = new SplitterImageToggle.SenderMatcher();
		matcher.sender = sender;
		SplitterImageToggle.ToggleBinding binding = SplitterImageToggle.bindings.First(new Func<SplitterImageToggle.ToggleBinding, bool>(matcher.MatchesSender));
		// With the flag set, the splitter jumps to collapsedPosition and the position it left is
		// kept for the next click; otherwise it returns to lastPosition, which stays 0 if the flag
		// was never set.
		if (binding.IsCollapsed())
		{
			int num = binding.GetSplitter().SplitPosition;
			binding.GetSplitter().SplitPosition = binding.GetCollapsedPosition();
			binding.SetLastPosition(num);
			return;
		}
		binding.GetSplitter().SplitPosition = binding.GetLastPosition();
	}

	private static void OnSplitterMoved(object sender, SplitterEventArgs e)
	{
		SplitterImageToggle.UpdateState(sender as Splitter);
	}
}
