/*
 * Builds a dialog control that starts with its OK and help buttons disabled and the help button
 * hidden, takes its title from a formatted resource message, and asks the hosting window for a
 * 450-pixel preferred width.
 */
using System . ComponentModel ;
using System . Drawing ;
using System . Windows . Forms ;

[ MappingAttribute ( DiagnosticLevel . Info , "WIZ0000" ) ]
[ MappingAttribute ( DiagnosticLevel . Critical , "WIZ0007" ) ]
internal sealed class ErrorDialog : ValidatedUserControl
{
    private IContainer components = null ;

    public ErrorDialog ( )
    {
        this . InitializeComponent ( ) ;
        // Both buttons start disabled, and nothing in this class enables them again.
        this . GetHelpButton ( ) . Enabled = false ;
        this . GetOkButton ( ) . Enabled = false ;
        this . MasterFormTitle = this . FormatMessage ( ResourceStrings . Get ( 2000391726 ) , new string [ 1 ]
        {
            ResourceStrings . Get ( 2000336770 )
        } );
        this . GetHelpButton ( ) . Visible = false ;
        this . GetWindow ( ) . HelpButton = false ;
        // A width of 450 is requested here, while the height passed is zero.
        this . GetWindow ( ) . SetPreferredSize ( new Size ( 450 , 0 ) );
    }

    protected override void Dispose ( bool disposing )
    {
        if ( disposing && this . components != null )
          this . components . Dispose ( ) ;
        base . Dispose ( disposing ) ;
    }

    /// <summary>
    /// Layout is suspended while font-based scaling, the 400-pixel minimum width and the size are
    /// applied, then resumed without forcing a layout pass.
    /// </summary>
    private void InitializeComponent ( )
    {
        this . SuspendLayout ( );
        this . AutoScaleDimensions = new SizeF ( 6f , 13f );
        this . AutoScaleMode = AutoScaleMode . Font ;
        this . BackColor = SystemColors . Control ;
        this . MinimumSize = new Size ( 400 , 10 );
        this . Name = ResourceStrings . Get ( 2000391768 );
        this . Size = new Size ( 400 , 10 );
        this . ResumeLayout ( false );
    }
}
