using System;
using System.Collections.Generic;
using System.Reflection;

namespace GameWizard.UndoRedo
{
    /// <summary>
    /// One undoable action: the entries recorded while it was current.
    /// Undo runs the entries last to first and moves them to redoEntries; Redo moves them back.
    /// Each entry runs before its own nested action, for undo and for redo.
    /// </summary>
    public class URAction
    {
        string m_sLabel = "";
        public List<UREntry> undoEntries = new List<UREntry>();
        public List<UREntry> redoEntries = new List<UREntry>();

        public string Label
        {
            get { return m_sLabel; }
            set { m_sLabel = value; }
        }

        public void AddEntry(UREntry entry)
        {
            undoEntries.Add(entry);
        }

        /// <summary>
        /// Records the current value of a property, before it is changed.
        /// </summary>
        public void AddEntryPI(object obj, string propertyName)
        {
            PropertyInfo pi = obj.GetType().GetProperty(propertyName);
            // The property must exist and be public, or pi is null and this throws; the value read
            // here is the one undo restores.
            AddEntryPI(obj, pi, pi.GetValue(obj, null));
        }

        /// <summary>
        /// Records the old value of a property that has already been changed.
        /// </summary>
        public void AddEntryPI(object obj, PropertyInfo pi, object oldValue)
        {
            AddEntry(new UREntryProperty(obj, pi, oldValue));
        }

        public UREntry GetEntry(int hash)
        {
            for (int i = undoEntries.Count - 1; i >= 0; i--)
            {
                // Matches by the hash of the entry's object, newest first, so two objects with
                // equal hash codes share one entry.
                if (undoEntries[i].GetHashCode() == hash)
                    return undoEntries[i];
            }
            return null;
        }

        public UREntry GetLastEntry()
        {
            return (undoEntries.Count == 0) ? null : undoEntries[undoEntries.Count - 1];
        }

        public void DoUndo()
        {
            for (int i = undoEntries.Count - 1; i >= 0; i--)
            {
                UREntry entry = undoEntries[i];
                entry.Undo();
                entry.action.DoUndo();
                // Moving each entry keeps it in exactly one of the two lists.
                redoEntries.Add(entry);
            }
            undoEntries.Clear();
        }

        public void DoRedo()
        {
            // Undo appended the entries last to first, so walking redoEntries backwards replays
            // them in the order they were recorded.
            for (int i = redoEntries.Count - 1; i >= 0; i--)
            {
                UREntry entry = redoEntries[i];
                entry.Redo();
                entry.action.DoRedo();
                undoEntries.Add(entry);
            }
            redoEntries.Clear();
        }
    }

    /// <summary>
    /// Restores a property: its old value on undo, the value it had before the undo on redo.
    /// </summary>
    public class UREntryProperty : UREntry
    {
        public PropertyInfo Property;
        private object OldValue;
        private object NewValue;

        public UREntryProperty(object obj, PropertyInfo pi, object oldValue)
        {
            SetObject(obj);
            Property = pi;
            OldValue = oldValue;
        }

        public override void Undo()
        {
            // The value is taken at undo time, so redo restores whatever the property held then,
            // not the value first set.
            NewValue = Property.GetValue(Object, null);
            Property.SetValue(Object, OldValue, null);
        }

        public override void Redo()
        {
            Property.SetValue(Object, NewValue, null);
        }
    }
}
