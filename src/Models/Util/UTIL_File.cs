/*
 * File entry within a group (GroupFile_ID), with FileName, Extension, a Field tag and flags for
 * main photo, current and disabled.
 */
using Logic.Models;

namespace Logic.Models.Util
{
    public class UTIL_File : BaseModel
    {
        public int UTIL_File_ID { get; set; }
        public string? FileName { get; set; }
        public string? Field { get; set; }
        public bool IsMainPhoto { get; set; }
        public string? Extension { get; set; }
        public bool IsActual { get; set; }
        public bool IsDisabled { get; set; }
        public int GroupFile_ID { get; set; }
    }
}
