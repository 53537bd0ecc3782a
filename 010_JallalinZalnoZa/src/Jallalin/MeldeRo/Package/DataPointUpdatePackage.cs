/*
 * Carries one data point change in both directions, with source, comment, QC fields, asset, data,
 * year, and old and new values. The byte constructor and ToBytes walk the same field order, so a
 * change to one must be mirrored in the other. ToBytes output parsed by CubePackage.fromBytes
 * gives back equal fields. The id is optional and is announced by a flag byte.
 */
using System;
using System.Text;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa.Package;

namespace Jallalin.MeldeRo.Package
{
    class DataPointUpdatePackage : CubePackage
    {
        internal DateTime Date;
        internal String Source;
        internal String Comment;
        internal int QCStatus;
        internal DateTime QCDate;
        internal String ReviseComment;
        internal String Asset;
        internal String Data;
        internal int Year;
        internal float OldValue;
        internal float NewValue;
        internal long Id;
        internal bool IdSet;

        public DataPointUpdatePackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);

            br.ReadByte();
            // Flag byte 1 means an 8-byte id follows; any other value means there is none, and
            // ToBytes writes 2 for that case.
            if (br.ReadByte() == 1)
            {
                IdSet = true;
                Id = br.ReadLong();
            }
            else
            {
                IdSet = false;
            }
            // Dates travel as DateTime ticks; ticks outside DateTime's range make the constructor
            // throw ArgumentOutOfRangeException.
            Date = new DateTime(br.ReadLong());
            Source = br.ReadString();
            Comment = br.ReadString();
            QCStatus = br.ReadInt();
            QCDate = new DateTime(br.ReadLong());
            ReviseComment = br.ReadString();
            Asset = br.ReadString();
            Data = br.ReadString();
            Year = br.ReadInt();
            OldValue = br.ReadFloat();
            NewValue = br.ReadFloat();

        }

        public DataPointUpdatePackage(String source, String comment, String asset, String data, int year, float oldValue, float newValue)
        {
            // Tick 0 is DateTime.MinValue, used for both dates when building a new update; IdSet
            // stays false.
            this.Date = new DateTime(0);
            this.Source = source;
            this.Comment = comment;
            this.QCStatus = 0;
            this.QCDate = new DateTime(0);
            this.ReviseComment = "";
            this.Asset = asset;
            this.Data = data;
            this.Year = year;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        /// <summary>
        /// Runs the constructor above, then marks the id as present so ToBytes writes it.
        /// </summary>
        public DataPointUpdatePackage(long id, String source, String comment, String asset, String data, int year, float oldValue, float newValue)
            : this(source, comment, asset, data, year, oldValue, newValue)
        {
            this.Id = id;
            this.IdSet = true;
        }

        public override byte[] ToBytes()
        {
            ByteWriter bw = new ByteWriter();
            bw.WriteByte(0x3D);
            if (IdSet)
            {
                bw.WriteByte(1);
                bw.WriteLong(Id);
            }
            else
            {
                bw.WriteByte(2);
            }

            bw.WriteLong(Date.Ticks);
            // Every string written here must be non-null, since Encoding.Unicode.GetBytes throws
            // ArgumentNullException on null.
            bw.WriteString(Source);
            bw.WriteString(Comment);
            bw.WriteInt(QCStatus);
            bw.WriteLong(QCDate.Ticks);
            bw.WriteString(ReviseComment);
            bw.WriteString(Asset);
            bw.WriteString(Data);
            bw.WriteInt(Year);
            bw.WriteFloat(OldValue);
            bw.WriteFloat(NewValue);
            return bw.GetBytes();
        }
    }
}
