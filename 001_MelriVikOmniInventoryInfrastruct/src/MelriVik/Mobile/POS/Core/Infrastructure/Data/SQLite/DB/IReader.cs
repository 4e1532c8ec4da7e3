/*
 * Delegates that build or fill an object from an IDataReader, one variant taking an extra
 * argument.
 */
using System.Data;

namespace MelriVik.Mobile.POS.Core.Infrastructure.Data.SQLite.DB
{
    public delegate T DataConstructionPopulatorWithParam<T, B>(IDataReader dr, B param);

    public delegate T DataConstructionPopulator<T>(IDataReader dr);

    public delegate void DataPopulator<T>(IDataReader dr, T item);
}
