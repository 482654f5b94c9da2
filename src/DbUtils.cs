/*
 * Checks whether a SQL Server Compact database file can be opened and turns the outcome into a
 * ValidationReport. ValidateFile rejects over-long paths and missing files before it tries a
 * connection, then maps each SqlCeException native error code to a warning, an error, a context
 * flag or a replacement report, logging as it goes. TryOpen makes one open-and-close attempt and
 * reports only success or failure. ResultException carries a ValidationReport that can be read or
 * replaced.
 */
using System;
using System.Data.SqlServerCe;
using System.Linq;

internal sealed class ResultException : Exception
{
	private ValidationReport _result;
	public ResultException(ValidationReport result)
	{
		_result = result;
	}
	public ValidationReport GetResult()
	{
		return _result;
	}
	public void SetResult(ValidationReport value)
	{
		_result = value;
	}
}

internal sealed class SqlCeFileValidator : SOLMERENRosterUtil
{
	ValidationReport IRosterFileValidator.ValidateFile(string path) { return ValidateFile(path); }

	bool IRosterFileValidator.TryOpen(string path, string password) { return TryOpen(path, password); }

	public ValidationReport ValidateFile(string backupFile)
	{
		// Built up front so every failure branch can record which file was being checked.
		string logMessage = ResourceStrings.GetString(2000302096) + backupFile;

		var backupLength = backupFile.Length;

		// Each directory separator is counted twice, once in the length and once in the count. For
		// example, a 10-character path with 2 separators scores 12, and a score of 260 or more
		// returns a report holding only the path message.
		if (backupLength + backupFile.Count(c => c == System.IO.Path.DirectorySeparatorChar) >= 260)
		{
			return new ValidationReport(new MetaHolder(ResourceStrings.GetString(2000334584), new[] { backupFile, 260.ToString() }));
		}

		ValidationReport ret = new ValidationReport();

		if (!System.IO.File.Exists(backupFile))
		{
			ret.AddError(new LabelArguments(ResourceStrings.GetString(2000302531), new[] { backupFile }));
			return ret;
		}

		try
		{
			string connString = DatabaseHelper.BuildConnectionString(backupFile, string.Empty);

			using (SqlCeConnection conn = new SqlCeConnection(connString))
			{
				// Any failure to open is handled by the catch blocks below. Only a successful open
				// clears the context flag.
				conn.Open();
				ret.SetContext(false);
			}
		}
		catch (DllNotFoundException ex)
		{
			ErrorLog.LogException(ex);
			ErrorLog.SetLastMessage(logMessage);
			ret = new ValidationReport(new MetaHolder(ResourceStrings.GetString(2000337047), new[] { ResourceStrings.GetString(2000336770) }), ex);
		}
		catch (SqlCeException ex)
		{
			ErrorLog.SetLastMessage(logMessage);

			// Native error 25028 is the one code that is not written to the log.
			if (ex.NativeError != 25028)
			{
				ErrorLog.WriteLog(ex, logMessage);
				ErrorLog.SetLastMessage(logMessage);
			}

			if (ex.NativeError == 25035)
			{
				ret.AddWarning(new MetaHolder(ResourceStrings.GetString(2000334599), new[] { backupFile }));
			}
			else if (ex.NativeError == 25028)
			{
				ret.SetContext(true);
			}
			else if (ex.NativeError == 25039)
			{
				ret.AddWarningMessage(ResourceStrings.GetString(2000302093), new string[0]);
			}
			else if (ex.NativeError == 25046 || ex.NativeError == 25009)
			{
				ret.AddError(new LabelArguments(ResourceStrings.GetString(2000302531), new[] { backupFile }));
			}
			else if (ex.NativeError == 25017 || ex.NativeError == 25011)
			{
				ret.AddWarningMessage(ResourceStrings.GetString(2000334627), new string[0]);

				// The exception is attached to the report only when the lower-cased file name ends
				// with one of the two resource-string suffixes.
				if (backupFile.ToLower().EndsWith(ResourceStrings.GetString(2000337164)) || backupFile.ToLower().EndsWith(ResourceStrings.GetString(2000334637)))
				{
					ret.GetExceptions().Add(ex);
				}
			}
			else if (ex.NativeError == 25118)
			{
				// This branch and the next replace the report entirely, so any earlier entries on
				// it are discarded.
				ret = new ValidationReport(new MetaHolder(ResourceStrings.GetString(2000334556), new[] { ResourceStrings.GetString(2000336770) }), ex);
			}
			else
			{
				ret = new ValidationReport(new MetaHolder(ResourceStrings.GetString(2000337208)), ex);
			}
		}
		catch (System.IO.PathTooLongException ex)
		{
			ErrorLog.LogException(ex);

			// Reuses the same message as the early length check, but adds it as a warning to the
			// existing report instead of replacing the report.
			ret.AddWarning(new MetaHolder(ResourceStrings.GetString(2000334584), new[] { backupFile, 260.ToString() }));
			ret.GetExceptions().Add(ex);
		}
		catch (Exception ex)
		{
			ErrorLog.SetLastMessage(logMessage);

			ErrorLog.LogException(ex);

			ret = new ValidationReport(new MetaHolder(ResourceStrings.GetString(2000337208)), ex);
		}

		return ret;
	}

	public bool TryOpen(string sqlDB, string file)
	{
		try
		{
			// The connection is closed before true is returned. Any exception ends in false, and a
			// 25028 native error is not logged.
			string connString = DatabaseHelper.BuildTempPathConnectionString(sqlDB, file);

			using (SqlCeConnection conn = new SqlCeConnection(connString))
			{
				conn.Open();
				conn.Close();
				return true;
			}
		}
		catch (SqlCeException ex)
		{
			if (ex.NativeError != 25028)
				ErrorLog.LogException(ex);
		}
		catch (Exception ex)
		{
			ErrorLog.LogException(ex);
		}
		return false;
	}
}
