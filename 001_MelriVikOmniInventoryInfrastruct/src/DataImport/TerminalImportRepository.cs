/*
 * Upserts terminals through ImportTable into TerminalTable. The TerminalId primary key makes a
 * repeated terminal replace its earlier row.
 */
using System.Collections.Generic;
using MelriVik.Omni.Domain.DataModel.Base.Setup;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.DataImport
{
    /// <summary>
    /// Writes replicated terminals into TerminalTable; ShowNumpad is stored as 1 or 0.
    /// </summary>
    public class TerminalImportRepository
    {
        private string sqlInsert = @"
INSERT OR REPLACE INTO TerminalTable(TerminalId, Description, ShowNumpad, LicenseKey)
VALUES(@TerminalId, @Description, @ShowNumpad, @LicenseKey)";

        public void DeleteAll()
        {
            ImportTable.DeleteAll("TerminalTable");
        }

        public void Save(List<Terminal> terminals)
        {
            // The four values follow the parameter order. The domain property ShowNumPad feeds the
            // ShowNumpad column, and Id feeds TerminalId.
            ImportTable.Save(terminals, sqlInsert, new string[] { "@TerminalId", "@Description", "@ShowNumpad", "@LicenseKey" },
                             terminal => new object[] { terminal.Id, terminal.Description, terminal.ShowNumPad, terminal.LicenseKey });
        }
    }
}
