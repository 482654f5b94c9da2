using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;

/// <summary>
/// Runs the upgrade of a local database file and loads its content, working through one connection
/// at a time.
/// </summary>
internal sealed class SqlCeMigrationRunner : ActionBase {
  private const string VersionQuery = "SELECT VALUE FROM Infos WHERE Name = 'Version'";

  /// <summary>
  /// Vérifie si on peut migrer des données depuis la version fournie en paramètre
  /// </summary>
  /// <param name="dataSource">Fichier de base de données à vérifier</param>
  /// <param name="password">Mot de passe si on utilise une base de données sécurisée</param>
  /// <param name="version">Version à laquelle le fichier fourni parait répondre</param>
  /// <returns>True si le fichier est compatible avec une migration depuis la version</returns>
  public bool CanMigrateFrom(string dataSource, string password, string version) {
    string sql = null;

    sql = "SELECT VALUE FROM Infos WHERE Name = 'Version'";

    // This check opens the file through BuildTempPathConnectionString, while
    // UpgradeDatabase uses BuildConnectionString on the same file.
    var connectionString = SqlCeDatabaseHelper.BuildTempPathConnectionString(dataSource, password);

    // A missing or unreadable version row makes the cast or the comparison throw, and nothing here
    // catches it, so the caller sees the exception.
    using (var connection = new SqlCeConnection(connectionString)) {
      connection.Open();
      using (var command = new SqlCeCommand(sql, connection)) {
        var currentVersion = (string) command.ExecuteScalar();

        // La version actuelle doit être strictement inférieure
        return VersionComparer.IsLessThan(currentVersion, version);
      }
    }
  }

  /// <summary>
  /// Vérifie et effectue la mise à jour d'un fichier de base de données
  /// </summary>
  /// <param name="dataSource">Fichier de base de données à vérifier</param>
  /// <param name="password">Mot de passe si on utilise une base de données sécurisée</param>
  /// <param name="version">Version actuelle de l'application</param>
  /// <param name="facility">Options d'import utilisées pour la mise à jour</param>
  public ResultLog UpgradeDatabase(string dataSource, string password, string version, ImportOptions facility) {
    var result = new ResultLog();

    // La connexion partagée est toujours refermée pour éviter de conserver ouvert le fichier de base de données
    try {
      try {
        using (var connection = new SqlCeConnection(SqlCeDatabaseHelper.BuildConnectionString(dataSource, password))) {
          connection.Open();
          using (var command = new SqlCeCommand(VersionQuery, connection)) {
            // The version is read as a string and compared as an integer once the separator
            // returned by Strings.Get(607512990) is stripped.
            var currentVersion = (string) command.ExecuteScalar();
            // Files older than this minimum get a log record instead of an upgrade, and the result
            // is returned without touching the file.
            if (VersionComparer.IsLessThan(currentVersion, Strings.Get(607487588))) {
              result.AddRecordWithArgs(Strings.Get(607511083), new string[] { Strings.Get(607515234), Strings.Get(607487632) });
            } else {
              // The result of UpgradeVersions replaces the empty log, so its messages and dirty
              // flag are the ones returned.
              result = UpgradeVersions(currentVersion, connection, version, facility);
            }
          }
          connection.Close();
        }
      } catch (SqlCeException ex) {
        ErrorLogger.LogError(ex);
        // Native errors 25035 and 25028 get their own messages, and 25035 is the only case that
        // names the file; any other SQL Server Compact error gets the generic message.
        if (ex.NativeError == 25035) {
          result.AddMessage(new ErrorMessage(Strings.Get(607511465), new string[] { dataSource }));
        } else if (ex.NativeError == 25028) {
          result.AddMessage(new ErrorMessage(Strings.Get(607511069)));
        } else {
          result.AddMessage(new ErrorMessage(Strings.Get(607516058)));
        }
      } catch (Exception ex) {
        ErrorLogger.LogError(ex);
        result.AddMessage(new ErrorMessage(Strings.Get(607516058)));
      }
    } finally {
      // UpgradeVersions hands the connection to DataAccess, so the shared connection is closed
      // here even after an exception.
      DataAccess.CloseConnection();
    }
    return result;
  }

  /// <summary>
  /// Charge le contenu d'un fichier de base de données dans un nouveau catalogue
  /// </summary>
  /// <param name="dataSource">Fichier de base de données à charger</param>
  /// <param name="password">Mot de passe si on utilise une base de données sécurisée</param>
  /// <param name="version">Version actuelle de l'application</param>
  public ResultLog ExportRecord(string dataSource, string password, string version) {
    var result = new ResultLog();

    try {
      var documentService = ServiceLocator.GetService().Resolve<DocumentService>();

      var catalog = new EntityCatalog();
      catalog.SetPrefix(password);
      catalog.SetSubtitle(dataSource);
      catalog.SetTitle(Path.GetFileName(dataSource));

      result = documentService.LoadCatalog(catalog, dataSource, version);
      // GetIsDirty appears to act as a success flag here: loading stops and the failing log is
      // returned as soon as it is false.
      if (!result.GetIsDirty()) {
        return result;
      }

      // Folders already loaded are skipped; each folder loaded here replaces the previous log, so
      // only the last result is kept.
      foreach (Folder folder in catalog.GetActiveEntries()) {
        if (!folder.IsDataLoaded()) {
          result = documentService.LoadFolder(folder, version);
          if (!result.GetIsDirty()) {
            return result;
          }
        }
      }

      // Entries are reordered and the catalog attached as payload only when every folder loaded.
      catalog.ReorderEntries();
      result.SetPayload(catalog);
    } catch (Exception ex) {
      ErrorLogger.LogError(ex);
      // Any failure drops the partial catalog and returns a log with the generic message.
      return new ResultLog(Strings.Get(607516058), true);
    }

    return result;
  }

  /// <summary>
  /// Effectue une suite de mises à jour seulement si la version du fichier le permet.
  /// Enregistre ensuite la nouvelle version du fichier si les mises à jour ont réussi.
  /// </summary>
  /// <param name="currentVersion">Version actuelle du fichier</param>
  /// <param name="connection">Connexion pour exécuter les commandes</param>
  /// <param name="version">Version de l'application jusqu'à laquelle effectuer les mises à jour</param>
  /// <param name="facility">Options d'import utilisées pour la mise à jour</param>
  private ResultLog UpgradeVersions(string currentVersion, SqlCeConnection connection, string version, ImportOptions facility) {
    var result = new ResultLog();
    var catalog = new EntityCatalog();
    catalog.SetLabel(currentVersion);
    DataAccess.SetConnection(connection);

    // Each step runs only when the file is older than that step's version and the application has
    // reached it, so a step is never applied twice or ahead of the application.
    if (VersionComparer.IsLessThan(catalog.GetLabel(), Strings.Get(607487670))) {
      if (VersionComparer.IsAtMost(Strings.Get(607487670), version)) {
        result = UpgradeSchema(connection);
      }
    }

    if (VersionComparer.IsLessThan(catalog.GetLabel(), Strings.Get(607487650)) && VersionComparer.IsAtMost(Strings.Get(607487650), version)) {
      // If both steps run, the row step's log replaces the schema step's log.
      result = UpgradeRows(connection, facility);
    }

    if (result.GetIsDirty()) {
      // The stored version is capped at the last known step: the application version when it is
      // lower, otherwise the step version.
      string newVersion = VersionComparer.IsLessThan(version, Strings.Get(607487650)) ? version : Strings.Get(607487650);
      DataAccess.SetConnection(connection);
      DataAccess.UpdateLabel(version, newVersion);
    }

    return result;
  }

  /// <summary>
  /// Exécute le script de mise à jour du schéma sur la connexion fournie en paramètre
  /// </summary>
  /// <param name="connection">Connexion pour exécuter les commandes</param>
  private ResultLog UpgradeSchema(SqlCeConnection connection) {
    DataAccess.SetConnection(connection);
    SqlCeDatabaseHelper.RunScriptResource(Strings.Get(607487710), connection);
    return new ResultLog();
  }

  /// <summary>
  /// Reprend les lignes existantes dans le nouveau format de la base de données
  /// </summary>
  /// <param name="connection">Connexion pour exécuter les commandes</param>
  /// <param name="facility">Options d'import utilisées pour la mise à jour</param>
  private ResultLog UpgradeRows(SqlCeConnection connection, ImportOptions facility) {
    DataAccess.SetConnection(connection);
    var rows = new List<RowRecord>();

    // Old rows are read before the script runs, because the script may change the tables they come
    // from.
    using (SqlCeDataReader reader = DataAccess.ReadHistory()) {
      ReadRows(reader, rows, false);
    }
    using (SqlCeDataReader reader = DataAccess.ReadStatistics()) {
      ReadRows(reader, rows, true);
    }

    SqlCeDatabaseHelper.RunScriptResource(Strings.Get(607487735), connection);
    ServiceLocator.GetService().Resolve<InvoiceSource>().Configure(facility.GetSettings());

    // Each old row becomes a flag record with its value, keeping either its history id or its
    // statistic id; the visibility flag is turned back from the hidden value.
    foreach (RowRecord row in rows) {
      int recordId = DataAccess.InsertFlagRecord(row.GetKind(), row.GetHistoryId(), row.GetStatisticId(), !row.GetIsHidden(), row.GetIsActive());
      DataAccess.UpdateMeasurement(recordId, 1, Strings.Get(607515636), row.GetValue(), string.Empty);
    }

    var handledIds = new List<int>();
    // Each history id gets the kinds 11, 12 and 13 once; handledIds stops duplicates when several
    // rows share an id.
    foreach (RowRecord row in rows) {
      if (row.GetHistoryId().HasValue && !handledIds.Contains(row.GetHistoryId().Value)) {
        int recordId = DataAccess.InsertFlagRecord(11, row.GetHistoryId(), null, false, true);
        DataAccess.UpdateMeasurement(recordId, 1, Strings.Get(607515636), 2f, string.Empty);
        DataAccess.UpdateMeasurement(recordId, 1, Strings.Get(607515622), 0f, string.Empty);
        DataAccess.InsertFlagRecord(12, row.GetHistoryId(), null, false, true);
        DataAccess.InsertFlagRecord(13, row.GetHistoryId(), null, false, true);
        handledIds.Add(row.GetHistoryId().Value);
      }
    }

    DataAccess.UpdateThreeFlags(11, 20, false);
    DataAccess.UpdateThreeFlags(13, 10, false);
    DataAccess.UpdateThreeFlags(12, 10, false);

    return new ResultLog();
  }

  /// <summary>
  /// Lit les lignes d'un lecteur et les ajoute à la liste fournie
  /// </summary>
  /// <param name="reader">Lecteur positionné sur les lignes à lire</param>
  /// <param name="rows">Liste à compléter</param>
  /// <param name="fromStatistics">True si les lignes proviennent des statistiques</param>
  private static void ReadRows(SqlCeDataReader reader, List<RowRecord> rows, bool fromStatistics) {
    while (reader.Read()) {
      int kind = reader.GetInt32(1);
      // Column 0 is a statistic id or a history id depending on the source, and the other id stays
      // null.
      int? statisticId = fromStatistics ? reader.GetInt32(0) : (int?) null;
      int? historyId = fromStatistics ? (int?) null : reader.GetInt32(0);

      var row = new RowRecord();
      // A null value in column 3 becomes 0.
      row.SetValue((float) DataReaderExtensions.GetNullableDoubleOrDefault(reader, 3, 0d).Value);
      row.SetIsHidden(!reader.GetBoolean(4));
      row.SetIsActive(reader.GetBoolean(5));
      row.SetKind(kind);
      row.SetHistoryId(historyId);
      row.SetStatisticId(statisticId);
      rows.Add(row);
    }
  }
}
