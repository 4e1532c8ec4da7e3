/*
 * Builds BarcodeMask and Segment objects from reader rows, taking column names from two nested
 * constant classes. The mask repository calls BuildMaskEntity once per mask row and
 * BuildMaskSegmentEntity once per segment row of that mask.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MelriVik.Omni.Domain.DataModel.Base.Retail;

namespace MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Items
{
    internal class BarcodeMaskFactory
    {
        internal static class MaskFieldNames
        {
            public const string Id = "ID";
            public const string Mask = "MASK";
            public const string Prefix = "PREFIX";
            public const string MaskType = "TYPE";
            public const string Description = "DESCRIPTION";
            public const string Symbology = "SYMBOLOGY";
            public const string NumberSeries = "NUMBER_SERIES";
        }

        internal static class MaskSegmentFieldNames
        {
            public const string Id = "Id";
            public const string Number = "Number";
            public const string Length = "LENGTH";
            public const string SegmentType = "TYPE";
            public const string Decimal = "DECIMALS";
            public const string Char = "CHAR";
        }
        public BarcodeMask BuildMaskEntity(IDataReader reader)
        {
            // The as-string casts give null rather than an empty string when PREFIX or MASK is
            // DBNull or not text.
            BarcodeMask barcodeMask = new BarcodeMask(reader[MaskFieldNames.Prefix] as string, reader[MaskFieldNames.Mask] as string);
            barcodeMask.Id = reader[MaskFieldNames.Id].ToString();
            return barcodeMask;
        }

        public Segment BuildMaskSegmentEntity(IDataReader reader)
        {
            string c = reader[MaskSegmentFieldNames.Char] as string;
            // Any LENGTH value that is not a boxed int, DBNull included, gives null here, and the
            // next line turns that into a length of 0.
            int? length = reader[MaskSegmentFieldNames.Length] as int?;
            Segment segment = new Segment(c, length ?? 0);
            // This is a direct unboxing cast with no fallback, so a DBNull or non-int DECIMALS
            // value throws InvalidCastException.
            segment.Decimals = (int)reader[MaskSegmentFieldNames.Decimal];
            return segment;
        }
    }
}
