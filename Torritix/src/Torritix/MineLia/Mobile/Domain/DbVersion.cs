/*
 * One row per installed database version, with an integer key that SQLite assigns on insert.
 */
using SQLite;
using System;

namespace Torritix.MineLia.Mobile.Domain
{
    public class DbVersion
    {
        [AutoIncrement]
        [PrimaryKey]
        public int Id { get; set; }

        public string VersionNumber { get; set; }

        public DateTime DateInstalled { get; set; }
    }
}
