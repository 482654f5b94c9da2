/*
 * Holds the single form instance and the current document as static state, reached through static
 * getters.
 */
using System.Windows.Forms;


internal sealed partial class MainForm : Form
{
    private static MainForm instance;

    public static MainForm GetInstance()
    {
        return instance;
    }

    public MainForm2 GetToolbars()
    {
        return toolbars;
    }

    private MainForm2 toolbars;
    private static Document2 currentDocument;

    public static Document2 GetCurrentDocument()
    {
        return currentDocument;
    }

    public static void SetCurrentDocument(Document2 a)
    {
        // The auto-save service is notified only when the document actually changes.
        if (a != currentDocument)
        {
            currentDocument = a;
            AutoSaveService.SetDocument(a);
        }
    }
}
