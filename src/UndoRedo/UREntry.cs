/*
 * Base undo/redo record holding a target object and a value; Undo and Redo do nothing here and are
 * overridden, for example by the selection-history entry.
 */
using System;

namespace GameWizard.UndoRedo
{
    public class UREntry
    {
        public URAction action = new URAction();

        protected Object Object;
        public Object Value;

        // methods
        public virtual void Undo() { }
        public virtual void Redo() { }

        public virtual void SetObject(Object obj) { Object = obj; }
        public virtual Object GetObject() { return Object; }

        public override int GetHashCode()
        {
            return Object.GetHashCode();
        }
    }
}
