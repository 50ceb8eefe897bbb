/*
 * Helpers for saving and exporting. Assert logs through Trace.Error and then throws.
 * GetRelativePath builds one path relative to another. WriteInt and WriteFloat write a value to a
 * BinaryWriter at a chosen width, using Assert to check that the value fits, so an overflow stops
 * the export instead of writing a wrapped number.
 */
using System;
using System.IO;
using GameWizard.Utils;
using GameWizard.SpriteModel;

namespace GameWizard.Utils {
    public class IOUtils {
        /// <summary>
        /// On failure, Trace's error count goes up and the help text is logged; the Exception
        /// thrown carries no message, so the text appears only in the trace output.
        /// </summary>
        public static void Assert(bool test, string help) {
            if (!test) {
                Trace.Error("[ASSERT FAILED] " + help);
                throw new System.Exception();
            }
        }
        /// <summary>
        /// A path1 naming an existing file is replaced by its folder; otherwise it is taken as a
        /// folder. Components are compared case-sensitively from the root, one ".." is written for
        /// each path1 component from the first mismatch on, and path2's remaining components
        /// follow. Example: C:\a\b and C:\a\c\f.png split into [C:,a,b] and [C:,a,c,f.png]; the
        /// first mismatch is at index 2, giving ..\c\f.png. Equal paths yield an empty string.
        /// </summary>
        static public string GetRelativePath(string path1, string path2) {
            FileInfo fi = new FileInfo(path1);
            if (fi.Exists)
                path1 = fi.DirectoryName;
            else
                path1 = fi.FullName;
            fi = new FileInfo(path2);
            path2 = fi.FullName;

            // Paths on different roots cannot be made relative, so path2 is returned as an
            // absolute path.
            if (!Path.GetPathRoot(path1).Equals(Path.GetPathRoot(path2)))
                return path2;

            string path = "";
            string[] paths1 = path1.Split(new char[] { Path.DirectorySeparatorChar });
            string[] paths2 = path2.Split(new char[] { Path.DirectorySeparatorChar });
            int s = -1; //start
            for (int i = 0; i < paths1.Length; i++) {
                if (s == -1)
                    if (i >= paths2.Length || !paths1[i].Equals(paths2[i])) {
                        s = i;
                    }
                if (s != -1) {
                    path += ".." + Path.DirectorySeparatorChar;
                }
            }
            if (s == -1) s = paths1.Length;
            for (int i = s; i < paths2.Length; i++) {
                path += paths2[i] + Path.DirectorySeparatorChar;
            }
            // Drops the separator added after the last component.
            if (path.Length > 0) path = path.Substring(0, path.Length - 1);
            return path;
        }

        /// <summary>
        /// Casting back and comparing catches out-of-range values: 70000 becomes 4464 as a UInt16
        /// and -1 becomes 65535, neither equals the original, so Assert throws.
        /// </summary>
        private static ushort GetUInt16(int value) {
            Assert((UInt16)value == value, "UInt16 overflow");
            return (UInt16)value;
        }
        private static Int16 GetInt16(int value) {
            Assert((Int16)value == value, "Int16 overflow");
            return (Int16)value;
        }
        private static byte GetUInt8(int value) {
            Assert((Byte)value == value, "UInt8 overflow");
            return (Byte)value;
        }
        private static SByte GetInt8(int value) {
            Assert((SByte)value == value, "Int8 overflow");
            return (SByte)value;
        }

        public static void WriteInt(int value, eExportUnitsType type, BinaryWriter file) {
            switch (type) {
                case eExportUnitsType.Int8:
                    file.Write(IOUtils.GetInt8(value));
                    return;
                case eExportUnitsType.Int16:
                    file.Write(IOUtils.GetInt16(value));
                    return;
                case eExportUnitsType.Int32:
                    file.Write(value);
                    return;
                case eExportUnitsType.UInt8:
                    file.Write(IOUtils.GetUInt8(value));
                    return;
                case eExportUnitsType.UInt16:
                    file.Write(IOUtils.GetUInt16(value));
                    return;
                case eExportUnitsType.UInt32:
                    // UInt32 is written without a range check, so a negative int is written as its
                    // two's complement bit pattern: -1 is written as 4294967295.
                    file.Write((UInt32)value);
                    return;
                // Float and None are not integer widths, so they fail here.
                default:
                    IOUtils.Assert(false, "WriteInt: wrong type");
                    return;
            }
        }
        /// <summary>
        /// Only the Float unit is accepted; any other type fails the assert.
        /// </summary>
        public static void WriteFloat(float value, eExportUnitsType type, BinaryWriter file) {
            switch (type) {
                case eExportUnitsType.Float:
                    file.Write(value);
                    return;
                default:
                    IOUtils.Assert(false, "WriteFloat: wrong type");
                    return;
            }
        }
    }
}
