/*
 * Swaps the document's list of names as a reversible step. The constructor copies the current
 * names and keeps the replacements, OnBegin writes the replacements in by index, and OnEnd writes
 * the copies back.
 */
using System . Drawing ;
using System . Windows . Forms ;

internal sealed class ListStateRestorer : ProcessorBase
{
    private string [ ] originalNames = null ;
    private string [ ] newNames = null ;
    private Document2 document = null ;

    public ListStateRestorer ( string [ ] names , Document2 document )
    {
        this . document = document ;
        this . newNames = names ;
        // ToArray takes a snapshot, so later writes to the live list do not change what OnEnd
        // restores.
        this . originalNames = document . GetSettings ( ) . GetNames ( ) . ToArray ( ) ;
        this . name = this . FormatText ( ResourceStrings . Get ( 2000338909 ) , new string [ 0 ] );
        this . context . SetDirty ( true );
    }

    protected override int OnBegin ( )
    {
        // The loop runs to the live list's count, so newNames must hold at least that many entries
        // or the indexing fails.
        for ( int index = 0 ; index < this . document . GetSettings ( ) . GetNames ( ) . Count ; ++index )
          this . document . GetSettings ( ) . GetNames ( ) [ index ] = this . newNames [ index ];
        this . isActive = true ;
        return 0 ;
    }

    protected override int OnEnd ( )
    {
        for ( int index = 0 ; index < this . document . GetSettings ( ) . GetNames ( ) . Count ; ++index )
          this . document . GetSettings ( ) . GetNames ( ) [ index ] = this . originalNames [ index ];
        this . isActive = false ;
        return 0 ;
    }
}
