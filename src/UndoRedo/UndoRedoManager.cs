/*
 * Records edits as URAction objects and replays them through two stacks: undoList holds committed
 * actions and redoList holds undone ones. A caller opens an action with BeginAction, which seeds
 * currentAction. PushAction, PushActionByObject and PopAction nest further actions above it, and
 * EndAction commits the bottom one. Undo and Redo move the newest action between the two stacks,
 * and each commit, undo, redo or clear raises StateChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GameWizard.UndoRedo
{
	public class UndoRedoManager
	{
		List<URAction> undoList = new List<URAction>();
		List<URAction> redoList = new List<URAction>();
		/// <summary>
		/// Stack of open actions: index 0 is the top-level action from BeginAction and later items
		/// are nested ones, while an empty list means nothing is being recorded.
		/// </summary>
		List<URAction> currentAction = new List<URAction>();
		public bool CanUndo
		{
            get
            {
                if(undoList.Count > 0)
                {
                    return true;
                }

                return false;
            }
		}

        public bool CanRedo
        {
            get
            {
                if(redoList.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }

		//this is for ImplicitUndo
		//all consequent actions until 'PopAction' will be treated as one Action 
		public bool ImplicitUndo
		{
			// True only while a nested action sits above the top-level one.
			get { return (currentAction.Count > 1) ? true : false; }
			set
			{
				if (value == true)
				{
					// Setting true nests the action of the current action's last entry, so later
					// edits go there until it is set false, which calls PopAction.
					if (CurrentAction != null)
					{
						UREntry entry = CurrentAction.GetLastEntry();
						if (entry != null)
							PushAction(entry.action);
						else
							MessageBox.Show("Undo/Redo\n" + "ImplicitUndo " +
								value.ToString() + "\n" + "CurrentAction has no entry", "Error", MessageBoxButtons.OK);
					}
					else
						MessageBox.Show("Undo/Redo\n" + "ImplicitUndo " +
								value.ToString() + "\n" + "CurrentAction is null", "Error", MessageBoxButtons.OK);
				}
				else
					PopAction();
			}
		}

		public bool IsEmpty
		{
			get { return (undoList.Count == 0); }
		}

		public URAction CurrentAction
		{
			get
			{
				return (currentAction.Count == 0) ? null : currentAction[currentAction.Count - 1];
			}
		}

		public void PushAction(URAction action)
		{
			currentAction.Add(action);
		}

		public void PushActionByObject(object obj)
		{
			if (currentAction.Count < 1)
			{
				return;
			}


			// Entries are found by the object's hash code, so pushing the same object twice reuses
			// one entry instead of adding another.
			UREntry entry = CurrentAction.GetEntry(obj.GetHashCode());
			if (entry == null)
			{
				entry = new UREntry();
				entry.SetObject(obj);
				CurrentAction.AddEntry(entry);
			}

			PushAction(entry.action);
		}

		public void PopAction()
		{
			// The bottom action is never popped here; only EndAction removes it.
			if (currentAction.Count > 1)
			{
				currentAction.RemoveAt(currentAction.Count - 1);
			}
			else
				MessageBox.Show("Undo/Redo\n" + "PopAction\n" + "CurrentAction is null",
						"Error", MessageBoxButtons.OK);
		}

		public void Clear()
		{
			// Open actions in currentAction are left as they are.
			redoList.Clear();
			undoList.Clear();
			OnStateChange();
		}

		public void BeginAction(string name)
		{
			if (currentAction.Count == 0)
			{
				URAction action = new URAction();
				action.Label = name;
				currentAction.Add(action);
			}
			else
				MessageBox.Show("Undo/Redo Error", "Error", MessageBoxButtons.OK);


		}

		public void EndAction()
		{
			if (currentAction.Count == 1)
			{
				URAction action = currentAction[0];

				// An action with no undo entries is dropped, and a real commit clears redoList,
				// discarding anything undone before it.
				if (action.undoEntries.Count > 0)
				{
					undoList.Add(action);
					redoList.Clear();
				}

				currentAction.Clear();

				OnStateChange();
			}
			else
			{
				// EndAction with nothing open is ignored; only a leftover nested action shows an
				// error.
				if (currentAction.Count != 0)
					MessageBox.Show("Undo/Redo  -- EndAction --", "Error", MessageBoxButtons.OK);
			}
		}

		public URAction GetLastAction()
		{
			if (undoList.Count > 0)
			{
				return undoList[undoList.Count - 1];
			}
			else
				return null;
		}

		public URAction Undo()
		{
			if (undoList.Count > 0)
			{
				// The newest action is undone first and then moved to redoList; Redo mirrors this
				// in the other direction.
				URAction action = undoList[undoList.Count - 1];
				undoList.RemoveAt(undoList.Count - 1);

				action.DoUndo();

				redoList.Add(action);

				OnStateChange();

				return action;
			}
			else
				return null;
		}




		public URAction Redo()
		{
			if (redoList.Count > 0)
			{
				URAction action = redoList[redoList.Count - 1];
				redoList.RemoveAt(redoList.Count - 1);

				action.DoRedo();

				undoList.Add(action);

				OnStateChange();

				return action;
			}
			else
				return null;
		}

		public event EventStateChanged StateChanged;

		private void OnStateChange()
		{
			if (StateChanged != null)
				StateChanged();
		}

	}
}
