/*
 * Maps the current reader row onto a Terminal with its id, description, numpad flag and license
 * key; TerminalRepository.TerminalGetById calls it for a matching row.
 */
using System.Data;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using SQLHelper = Mobile.Utilities.SqlMobileHelper;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Terminals
{
    internal class TerminalFactory
    {
        internal static class FieldNames
        {
            public const string Id = "TerminalId";
            public const string Description = "Description";
            public const string ShowNumpad = "ShowNumpad";
            public const string LicenseKey = "LicenseKey";
        }

        public Terminal BuildEntity(IDataReader reader)
        {
            Terminal terminal = new Terminal(reader[FieldNames.Id].ToString());
            terminal.Description = reader[FieldNames.Description].ToString();
            // ShowNumpad is turned into a string before SQLHelper.ToBool, so the conversion works
            // on the column's text form; a DBNull arrives as an empty string.
            terminal.ShowNumPad = SQLHelper.ToBool(reader[FieldNames.ShowNumpad].ToString());
            terminal.LicenseKey = reader[FieldNames.LicenseKey].ToString();
            return terminal;
        }
    }
}
