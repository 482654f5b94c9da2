/*
 * Deals with exceptions that end the application. HandleException logs the exception and lets
 * IsMissingFileError handle two kinds of missing-file errors with its own message box. For other
 * errors it closes the splash screen and shows a dialog chosen by exception type, then asks
 * whether to report the error through UpdateChecker. The process then exits whatever happened
 * along the way.
 */
using System;
using System.Windows.Forms;
using System.IO;

static class ErrorHandler
{

  public static void HandleException( Exception exception, string context, string details )
  {
    try
    {
      ErrorLogger.WriteErrorLog( exception, context );
      // When IsMissingFileError returns true, it has already shown its own message, so no other
      // dialogs or report prompt appear.
      if( !IsMissingFileError( exception ) )
      {
        SplashForm.RequestClose( );
        if( exception is AppException )
          try
          {
            MessageDialogs.ShowCollectionMessage( ( exception as AppException ).iso( ) );
          }
          catch( Exception showException )
          {
            ErrorLogger.WriteErrorLog( showException, Strings.atg( 607435344 ) );
          }
        else if( ( exception is System.ComponentModel.Win32Exception && exception.Message == Strings.atg( 607435373 ) )
              || exception is OutOfMemoryException )
          try
          {
            MessageDialogs.ShowFormattedError( Strings.atg( 607435439 ), new string[ 0 ] );
          }
          catch( Exception messageException )
          {
            ErrorLogger.WriteErrorLog( messageException, Strings.atg( 607435481 ) );
          }

        // The details text is put into the prompt only when it is non-empty, after a fixed prefix
        // string.
        string extra = !string.IsNullOrEmpty( details ) ? Strings.atg( 607515660 ) + details : String.Empty;
        if( MessageDialogs.ConfirmFormatted( Strings.atg( 607513138 ), new string[ 2 ] { extra, Strings.atg( 607515234 ) } ) == DialogResult.Yes )
          UpdateChecker.ReportError( exception );
      }
    }
    catch( Exception @ex )
    {
      ErrorLogger.LogError( @ex );
    }
    finally
    {
      // The finally block exits with code 0 on every path, including after a failure inside the
      // handler.
      Environment.Exit( 0 );
    }
  }

  public static bool IsMissingFileError( Exception exception )
  {
    // Returns true only for a FileNotFoundException whose FileName starts with one of two
    // prefixes, and shows a message box first in that case.
    if( exception is FileNotFoundException )
    {
      FileNotFoundException fileNotFoundException = exception as FileNotFoundException;
      if( fileNotFoundException.FileName != null && fileNotFoundException.FileName.StartsWith( Strings.atg( 607435503 ) ) )
      {
        MessageBox.Show( Strings.atg( 607436044 ), Strings.atg( 607444849 ), MessageBoxButtons.OK, MessageBoxIcon.Hand );
        return true;
      }
      if( fileNotFoundException.FileName != null && fileNotFoundException.FileName.StartsWith( Strings.atg( 607436147 ) ) )
      {
        MessageBox.Show( Strings.atg( 607436184 ), Strings.atg( 607444849 ), MessageBoxButtons.OK, MessageBoxIcon.Hand );
        return true;
      }
    }
    return false;
  }

  public static void ConfirmAndRemove( ResultLog log )
  {
    // If the user agrees, only the first error in the log is reported.
    if( log.GetErrors( ).Count > 0 )
      if( MessageDialogs.ConfirmFormatted( Strings.atg( 607511012 ), new string[ 1 ] { Strings.atg( 607515234 ) } ) == DialogResult.Yes )
        UpdateChecker.ReportError( log.GetErrors( )[ 0 ] );
  }
}
