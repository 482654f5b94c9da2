/*
 * Shows notices one popup at a time. Enqueue stores the text and kind, then tries to show the next
 * notice. The showing flag holds later notices back until the open popup closes; its FormClosed
 * handler clears the flag and shows the next one. ShowPopup opens a popup directly, without the
 * queue.
 */
using System.Collections.Generic;
using System.Windows.Forms;

internal static class NotificationQueue
{
	private static Queue<QueuedNotice> notifications;
	private static bool showing = false;

	static NotificationQueue()
	{
		showing = false;
        notifications = new Queue<QueuedNotice>();
	}

	public static void Enqueue(string content, MessageKind kind)
	{
		QueuedNotice n = new QueuedNotice();
		n.SetMessage(content);
		n.SetOptions(kind);
		notifications.Enqueue(n);
		Dequeue();
	}

	public static NotificationPopup ShowPopup(string content, MessageKind kind)
	{
        // Dequeue also uses this. A popup opened by calling ShowPopup directly is not tracked by
        // the showing flag, so it can overlap a queued one.
        NotificationPopup notificationDialog = new NotificationPopup(content, kind, 4000);
		notificationDialog.Show();
		return notificationDialog;
	}

	private static void Dequeue()
	{
		// Returns while a popup is open. A notice enqueued at that point waits until the
		// FormClosed handler below calls this again.
		if (notifications.Count == 0 || showing)
			return;
		QueuedNotice next = notifications.Dequeue();
		showing = true;
        NotificationPopup dialog = ShowPopup(next.GetMessage(), next.GetOptions());
        dialog.FormClosed += delegate(object sender, FormClosedEventArgs e)
        {
            showing = false;
            Dequeue();
        };
	}

    private sealed class QueuedNotice
    {
        private string content;
        private MessageKind options;

        public string GetMessage()
        {
            return this.content;
        }

        public void SetMessage(string value)
        {
            this.content = value;
        }

        public MessageKind GetOptions()
        {
            return this.options;
        }

        public void SetOptions(MessageKind value)
        {
            this.options = value;
        }
    }
}
