/*
 * Checks the undo/redo classes. URAction records property entries, taking either the value at
 * record time or a given old value for an edit already made. It also holds custom UREntry
 * subclasses. UndoRedoManager groups entries recorded between BeginAction and EndAction into one
 * undoable action. LogEntry writes each call into a shared list, so the order the entries run in
 * can be asserted.
 */
using System.Collections.Generic;
using GameWizard.UndoRedo;
using Xunit;

namespace GameWizard.Tests
{
    public class UndoRedoTests
    {
        public class Item
        {
            public int X { get; set; }
        }

        /// <summary>
        /// Records every Undo and Redo call by name in the list it shares with the other entries.
        /// </summary>
        class LogEntry : UREntry
        {
            readonly string m_sName;
            readonly List<string> m_Log;

            public LogEntry(string name, List<string> log)
            {
                m_sName = name;
                m_Log = log;
                SetObject(this);
            }

            public override void Undo() { m_Log.Add("undo " + m_sName); }
            public override void Redo() { m_Log.Add("redo " + m_sName); }
        }

        [Fact]
        public void PropertyEntryRestoresOldValueOnUndoAndNewOnRedo()
        {
            var item = new Item { X = 1 };
            var action = new URAction();
            // Recorded before the change, so the entry holds the old value 1 and the new value is
            // read later.
            action.AddEntryPI(item, "X");
            item.X = 5;

            action.DoUndo();
            Assert.Equal(1, item.X);
            action.DoRedo();
            Assert.Equal(5, item.X);
        }

        [Fact]
        public void GridEditEntryTakesTheOldValueAfterTheChange()
        {
            var item = new Item { X = 7 };
            var action = new URAction();
            // Recorded after the edit, as the grid reports one: the old value 3 is passed in and
            // the current 7 becomes the redo value.
            action.AddEntryPI(item, typeof(Item).GetProperty("X"), 3);

            action.DoUndo();
            Assert.Equal(3, item.X);
            action.DoRedo();
            Assert.Equal(7, item.X);
        }

        [Fact]
        public void DragRecordedStepByStepUndoesToTheStartAndRedoesToTheEnd()
        {
            var item = new Item { X = 0 };
            var manager = new UndoRedoManager();
            // Three entries on the same property, one per drag step, in one action: undo ends at
            // the first old value 0, and redo ends at the last value 3.
            manager.BeginAction("X");
            for (int i = 1; i <= 3; i++)
            {
                manager.CurrentAction.AddEntryPI(item, "X");
                item.X = i;
            }
            manager.EndAction();

            manager.Undo();
            Assert.Equal(0, item.X);
            manager.Redo();
            Assert.Equal(3, item.X);
        }

        [Fact]
        public void EntryRunsBeforeItsNestedActionAndSiblingsUndoLastFirst()
        {
            var log = new List<string>();
            var action = new URAction();
            var a = new LogEntry("A", log);
            // A's own action holds the nested entries A.1 and A.2.
            a.action.AddEntry(new LogEntry("A.1", log));
            a.action.AddEntry(new LogEntry("A.2", log));
            action.AddEntry(a);
            action.AddEntry(new LogEntry("B", log));

            action.DoUndo();
            // Siblings undo last first, and an entry runs before its nested action, whose children
            // also go last first.
            Assert.Equal(new[] { "undo B", "undo A", "undo A.2", "undo A.1" }, log);

            log.Clear();
            action.DoRedo();
            // Redo runs in exactly the reverse order.
            Assert.Equal(new[] { "redo A", "redo A.1", "redo A.2", "redo B" }, log);
        }

        [Fact]
        public void UndoAndRedoMoveEntriesBetweenTheLists()
        {
            var log = new List<string>();
            var action = new URAction();
            var a = new LogEntry("A", log);
            var b = new LogEntry("B", log);
            action.AddEntry(a);
            action.AddEntry(b);

            // Undo moves the entries to redoEntries in the order they ran, b then a. Redo moves
            // them back to undoEntries in their first order.
            action.DoUndo();
            Assert.Empty(action.undoEntries);
            Assert.Equal(new UREntry[] { b, a }, action.redoEntries);

            action.DoRedo();
            Assert.Empty(action.redoEntries);
            Assert.Equal(new UREntry[] { a, b }, action.undoEntries);
        }
    }
}
