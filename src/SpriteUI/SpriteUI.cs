/*
 * Keeps a Sprite model and a tree of UI entities (images, modules, frames, animations) in step,
 * and shows that tree in a TreeViewAdv. Each edit inserts into or removes from the model list and
 * the matching UI list at the same index. Edits include generating, importing, splitting, merging,
 * optimal splitting and automatic module detection by flood fill. Edits are recorded in an
 * UndoRedoManager: InsertItem and RemoveItem add entries to the open action or open a one-entry
 * action of their own, unless the loading flag is set. The flag is raised while Init rebuilds the
 * UI from a model and while undo entries replay. Painting applies the pan offset and Zoom, then
 * draws whatever matches the selected tree type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using GameWizard.UndoRedo;
using GameWizard.src.Aga.Controls;
using Aga.Controls.Tree;
using GameWizard.Utils;
using GameWizard.SpriteModel;
using Microsoft.Win32;
using GameWizard.SpriteUI;

namespace GameWizard.SpriteUI
{
    /// <summary>
    /// Serves both as the root entity of the tree (CreateNodes adds it with no parent) and as the
    /// editor that owns the model, selection, undo manager and view transform shared by all child
    /// entities.
    /// </summary>
    public class SpriteUI:EntityUI
    {
        /// <summary>
        /// Entity is replaced by an empty Sprite before Init, so a new editor starts with empty
        /// groups that Init binds to that sprite's lists.
        /// </summary>
        public SpriteUI(ChildSprite cs, Control paintableArea, TreeViewAdv treeView, Panel thumbsControl)
            : base()
        {
            EntityType = eTreeRootType.Sprite;
			// While loading is true, InsertItem and RemoveItem record no undo entries, so the
			// build done in the constructor cannot be undone.
			loading = true;
            Entity = new Sprite();
            csParent = cs;
            StringFormat = new System.Drawing.StringFormat();
            StringFormat.LineAlignment = StringAlignment.Far;
            StringFormat.Alignment = StringAlignment.Near;
            // With DirectionRightToLeft, Near alignment puts text at the right edge, and Far line
            // alignment puts it at the bottom.
            StringFormat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
            PaintableArea = paintableArea;
            this.treeView = treeView;
            // The icon maker needs this back reference before LoadFromFile starts it.
            iconMaker.Sprite = this;
            Init();
            loading = false;
        }

        public eViewImageAs ViewImageType;
        public bool loadAll;
        public bool loading;
        public Control PaintableArea;
        public TreeViewAdv treeView;
        public ChildSprite csParent;
        /// <summary>
        /// Pixel value that scan and GetBiggestUnusedRect treat as background. scan compares it
        /// with Color.ToArgb(), and GetBiggestUnusedRect compares it with raw 32-bit pixel data.
        /// </summary>
        private int backColor;
        /// <summary>
        /// Visited flags for the flood fill, indexed [y, x]. It is kept between scans until realloc
        /// asks for a fresh array.
        /// </summary>
        private bool[,] mask;

        [Browsable(false)]
        public static string RegistryKeyPath { get { return @"Software\Talvetra\GameWizard"; } }
		/// <summary>
		/// Holds the sprite in the base entity field; the getter gives null if that field holds
		/// anything other than a Sprite.
		/// </summary>
		public Sprite Entity { get { return entity as Sprite; } set { entity = value; } }
        private Brush brushModules = Brushes.Blue;
        public StringFormat StringFormat;
        public EntityUI selectedItem = null;

        /// <summary>
        /// Pan offset in screen pixels. ApplyTransforms adds it after scaling by Zoom, so with ox
        /// 100 and Zoom 2 a model x of 10 is drawn at 120.
        /// </summary>
        public float ox = 100;
        public float oy = 100;
        public float Zoom = 1f;

        /// <summary>
        /// Multi-selection list. SelectItem adds only attached entities (Index &gt;= 0) and never
        /// the same one twice, and RemoveItem takes removed entities out of it.
        /// </summary>
        public List<EntityUI> selectedItems = new List<EntityUI>();
        public SpriteImagesUI SpriteImages = new SpriteImagesUI();
        public ModulesUI Modules = new ModulesUI();
        public FramesUI Frames = new FramesUI();
        public AnimationsUI Animations = new AnimationsUI();

        /// <summary>
        /// When true, InsertItem selects each new node and scrolls to it. OptimalSplitModule turns
        /// it off while it creates many modules.
        /// </summary>
        public bool ensureVisibility = true;
		public List<EntityUI> imageThumbs = new List<EntityUI>();

		public UndoRedoManager urManager = new UndoRedoManager();

		public IconMaker iconMaker = new IconMaker();

        /// <summary>
        /// Builds the tree with this object as root and the groups in a fixed order: Modules,
        /// Frames, Animations, then SpriteImages. AddItem with a null parent installs a new
        /// TreeModel, so each call discards the previous tree.
        /// </summary>
        public void CreateNodes()
        {
			loading = true;
            m_Root = this;
            // AddItem(null, …) also sets m_Root, so the group nodes added next hang under this
            // object.
            AddItem(null, m_Root);

            AddItem(m_Root, Modules);
            AddItem(m_Root, Frames);
            AddItem(m_Root, Animations);
            AddItem(m_Root, SpriteImages);

            m_Root.m_TreeNodeAdv.ExpandAll();
            m_Root.m_TreeNodeAdv.Tree.Refresh();
			loading = false;
        }

        /// <summary>
        /// Pairs items by position, giving the i-th ModuleUI the i-th region of m. The loop runs to
        /// Entity.m_Modules.Count, so both Modules.Items and m.Items must hold at least that many
        /// entries.
        /// </summary>
        public void RefreshModuleRegion(Modules m)
        {
            for(int i=0;i<Entity.m_Modules.Count;i++)
            {
                ModuleUI mui = Modules.Items[i] as ModuleUI;
                mui.Region = m.Items[i].m_Region;
            }
        }

        /// <summary>
        /// Positional copy like RefreshModuleRegion: each SpriteImageUI gets the model object and
        /// the image from the same index in sprImg.
        /// </summary>
        public void RefreshSpriteImages(SpriteImagesUI sprImg)
        {
            for(int i=0;i<Entity.m_SpriteImages.Count;i++)
            {
                SpriteImageUI simg = SpriteImages.Items[i] as SpriteImageUI;
                simg.Entity = sprImg.Entity.Items[i];                
                simg.Image = (sprImg.Items[i] as SpriteImageUI).Image;
            }
        }

		/// <summary>
		/// Binds the four UI groups to the current Entity's lists, then wraps each model item in a
		/// new UI object. Called by the constructor, LoadFromFile and SetSprite, always with
		/// loading raised.
		/// </summary>
		private void Init()
		{
			int lastId = -1;
			// When the new model group has no id yet (negative) and the UI group was bound before,
			// the old group id is copied over. For example, an old Modules id of 3 and a new
			// m_Modules id of -1 leave the group with id 3 after the swap, so the group keeps its
			// id when the sprite is replaced.
			if (Entity.m_SpriteImages.m_nId < 0 && SpriteImages.Entity != null)
			{
				lastId = SpriteImages.Entity.m_nId;
				SpriteImages.Entity = Entity.m_SpriteImages;
				SpriteImages.Entity.m_nId = lastId;
			}
			else
			{
				SpriteImages.Entity = Entity.m_SpriteImages;
			}

			// Items are added in model order, so UI index i matches model index i.
			for (int i = 0; i < Entity.m_SpriteImages.Count; ++i)
			{
				SpriteImageUI simg = new SpriteImageUI(Entity.m_SpriteImages.Items[i]);
				SpriteImages.AddImage(simg);
			}

			if (Entity.m_Modules.m_nId < 0 && Modules.Entity != null)
			{
				lastId = Modules.Entity.m_nId;
				Modules.Entity = Entity.m_Modules;
				Modules.Entity.m_nId = lastId;
			}
			else
			{
				Modules.Entity = Entity.m_Modules;
			}

			for (int i = 0; i < Entity.m_Modules.Count; ++i)
			{
				ModuleUI m = new ModuleUI(Entity.m_Modules.Items[i]);
				Modules.AddModule(m);
			}

			if (Entity.m_Frames.m_nId < 0 && Frames.Entity != null)
			{
				lastId = Frames.Entity.m_nId;
				Frames.Entity = Entity.m_Frames;
				Frames.Entity.m_nId = lastId;
			}
			else
			{
				Frames.Entity = Entity.m_Frames;
			}

			for (int i = 0; i < Entity.m_Frames.Count; ++i)
			{
				Frame fram = Entity.m_Frames.Items[i];
				FrameUI f = new FrameUI(fram);
				Frames.AddFrame(f);
			}

			if (Entity.m_Animations.m_nId < 0 && Animations.Entity != null)
			{
				lastId = Animations.Entity.m_nId;
				Animations.Entity = Entity.m_Animations;
				Animations.Entity.m_nId = lastId;
			}
			else
			{
				Animations.Entity = Entity.m_Animations;
			}

			for (int i = 0; i < Entity.m_Animations.Count; ++i)
			{
				Animation anim = Entity.m_Animations.Items[i];
				AnimationUI a = new AnimationUI(anim);
				Animations.AddAnimation(a);
			}

			// Runs only after all four groups are filled.
			ResetInitId();
		}

		/// <summary>
		/// Appends another sprite's images, modules, frames and animations to this one, all as one
		/// undo action. The objects of spr are changed in place and moved into Entity, so spr
		/// should not be used afterwards.
		/// </summary>
		public void ImportSprite(Sprite spr)
		{
			// Every imported id is shifted by the last entry of m_Root.m_vUsedIds. That list must
			// not be empty.
			int idAdd = m_Root.m_vUsedIds[m_Root.m_vUsedIds.Count - 1];
			// Image references are shifted by the current image count, because imported images are
			// appended after the existing ones. With 3 images already present, a module that used
			// image 1 of spr now points at image 4.
			int imgId = SpriteImages.Count;
			urManager.BeginAction("Import Sprite");
			for (int i = 0; i < spr.m_SpriteImages.Count; ++i)
			{
				// Image, module, frame and link ids all get the same idAdd, so references between
				// imported objects still match after the shift.
				spr.m_SpriteImages.Items[i].m_nId += idAdd;
				Entity.m_SpriteImages.AddImage(spr.m_SpriteImages.Items[i]);
				SpriteImageUI simg = new SpriteImageUI(spr.m_SpriteImages.Items[i]);
				SpriteImages.AddImage(simg);
			}

			for (int i = 0; i < spr.m_Modules.Count; ++i)
			{
				spr.m_Modules.Items[i].m_nId += idAdd;
				spr.m_Modules.Items[i].m_nImageId += imgId;
				Entity.m_Modules.Items.Add(spr.m_Modules.Items[i]);
				ModuleUI m = new ModuleUI(spr.m_Modules.Items[i]);
				Modules.AddModule(m);
			}

			for (int i = 0; i < spr.m_Frames.Count; ++i)
			{
				spr.m_Frames.Items[i].m_nId += idAdd;
				Frame fram = spr.m_Frames.Items[i];
				// Each module link's own id and its module reference move by idAdd, matching the
				// shifted ids of the imported modules.
				for (int j = 0; j < fram.Count; ++j)
				{
					((ModuleLink)fram.Items[j]).m_nId += idAdd;
					((ModuleLink)fram.Items[j]).m_nModuleId += idAdd;
				}
				Entity.m_Frames.Items.Add(fram);
				FrameUI f = new FrameUI(fram);
				Frames.AddFrame(f);
			}

			for (int i = 0; i < spr.m_Animations.Count; ++i)
			{
				spr.m_Animations.Items[i].m_nId += idAdd;
				Animation anim = spr.m_Animations.Items[i];
				// Frame links get the same shift so they still point at the imported frames.
				for (int j = 0; j < anim.Count; ++j)
				{
					((FrameLink)anim.Items[j]).m_nId += idAdd;
					((FrameLink)anim.Items[j]).m_nFrameId += idAdd;
				}
				Entity.m_Animations.Items.Add(anim);
				AnimationUI a = new AnimationUI(anim);
				Animations.AddAnimation(a);
			}
			// Any entries that the AddImage/AddModule/AddFrame/AddAnimation calls record go into
			// this single action.
			urManager.EndAction();

		}

		/// <summary>
		/// Gives None when nothing is selected, so callers need no null check.
		/// </summary>
		public eTreeRootType GetSelectedEntityType()
		{
			if (selectedItem == null) return eTreeRootType.None;
			return selectedItem.EntityType;
		}

		public eTreeRootType GetEntityType(EntityUI ent)
		{
			if (ent != null)
				return ent.EntityType;
			return eTreeRootType.None;
		}

		/// <summary>
		/// node.Tag must be an EntityNode; its EntityTag gives the entity, and a null entity gives
		/// None.
		/// </summary>
		public eTreeRootType GetEntityType(Aga.Controls.Tree.TreeNodeAdv node)
		{
			EntityUI ent = (node.Tag as EntityNode).EntityTag;
			return GetEntityType(ent);
		}

		/// <summary>
		/// Reads the UI entity from the EntityNode's Tag. A null node gives null, and a Tag that is
		/// not an EntityNode throws.
		/// </summary>
		public EntityUI GetEntity(Aga.Controls.Tree.TreeNodeAdv node)
		{
			if (node == null) return null;
			return (node.Tag as EntityNode).Tag as EntityUI;
		}

		/// <summary>
		/// Entities that are detached (negative Index) or already in the list are ignored, so the
		/// list holds no duplicates.
		/// </summary>
		public void SelectItem(EntityUI ent)
		{
			if (ent.Index >= 0 && !selectedItems.Contains(ent))
			{
				ent.m_bSelected = true;
				selectedItems.Add(ent);
			}
		}

        public void ClearSelectedItems()
        {
            foreach (EntityUI ent in selectedItems)
            {
                ent.m_bSelected = false;
            }
            selectedItems.Clear();
        }

        /// <summary>
        /// Links an entity into both the tree model and the UI hierarchy, but records no undo
        /// entry. A null parent replaces treeView.Model with a new TreeModel and makes the entity
        /// the root.
        /// </summary>
        public void AddItem(EntityUI parent, EntityUI entity)
        {
            entity.SpriteUI = this;

            EntityNode node = new EntityNode(entity);
            if (parent == null)
            {
                TreeModel tree = new TreeModel();
                treeView.Model = tree;
                tree.Nodes.Add(node);
            }
            else
            {
                // The parent's EntityNode is reached through its TreeNodeAdv, so the parent must
                // already be shown in the tree.
                EntityNode parentNode = parent.m_TreeNodeAdv.Tag as EntityNode;
                parentNode.Nodes.Add(node);
            }
            entity.m_EntityNodeAdv = node;
            if (parent != null)
            {
                entity.Parent = parent;
                // The UI child list and the tree node list both gain the entity at their ends, so
                // their orders agree.
                entity.Parent.Items.Add(entity);
            }
            else
            {
                m_Root = entity;
                entity.Parent = null;
            }
            // m_Root is copied last, so in the root case the entity gets itself.
            entity.m_Root = m_Root;
        }

        /// <summary>
        /// Same linking as AddItem, but at position pos in both lists. Outside loading it also
        /// records an add entry, makes an icon if needed and, when ensureVisibility is set, selects
        /// the node and scrolls to it.
        /// </summary>
        public void InsertItem(EntityUI parent, EntityUI entity, int pos)
        {
            entity.SpriteUI = this;

            EntityNode node = new EntityNode(entity);
            if (parent == null)
            {
                TreeModel tree = new TreeModel();
                treeView.Model = tree;
                tree.Nodes.Add(node);
            }
            else
            {
                EntityNode parentNode = parent.m_TreeNodeAdv.Tag as EntityNode;
                parentNode.Nodes.Insert(pos, node);
            }
            entity.m_EntityNodeAdv = node;
            if (parent != null)
            {
                entity.Parent = parent;                
                entity.Parent.Items.Insert(pos, entity);
            }
            else
            {
                m_Root = entity;
                entity.Parent = null;
            }
            entity.m_Root = m_Root;

            // The entry stores pos so that Redo can re-insert at the same index.
            if (!loading)
            {
                UREntryAddEntity addEntry = new UREntryAddEntity();
                addEntry.SetObject(entity);
                addEntry.pos = pos;
                // Joining an open action lets compound edits such as splits and imports undo as
                // one step. Otherwise a one-entry "New Entity" action is opened and closed around
                // it.
                if (urManager.CurrentAction != null)
                {
                    urManager.CurrentAction.AddEntry(addEntry);
                }
                else
                {
                    urManager.BeginAction("New Entity");
                    urManager.CurrentAction.AddEntry(addEntry);
					urManager.EndAction();
                }
            }

            if (!loading)
            {
				if (entity.Icon == null)
				{
					entity.MakeIcon(true);
				}

				// When ensureVisibility is off, the new node is neither selected nor scrolled to.
				if (ensureVisibility)
				{
					entity.m_TreeNodeAdv.IsSelected = true;
                    treeView.EnsureVisible(entity.m_TreeNodeAdv);
				}
            }
        }

		/// <summary>
		/// Sorts by Index ascending and puts nulls last.
		/// </summary>
		public int TreeComp(EntityUI t1, EntityUI t2)
		{
			if (t1 == null) return 1;
			if (t2 == null) return -1;
			if (t1.Index > t2.Index) return 1;
			else
				if (t1.Index < t2.Index) return -1;
				else return 0;
		}

		/// <summary>
		/// Moves every selected item by dir within its parent as one undo action, with tree repaint
		/// held back until the end. selectedItem must not be null, because its node is scrolled
		/// into view afterwards.
		/// </summary>
		public void MoveItems(int dir)
		{

			treeView.BeginUpdate();

            urManager.BeginAction("Move Items: " + dir);
            // Sorting by index lets the loops below move items in an order where no move shifts an
            // item that is still waiting.
            selectedItems.Sort(TreeComp);

			// Moving down starts from the last item so the items ahead keep their indices. For dir
			// > 0 the target is passed one higher, the same rule UREntryMoveEntity uses for a
			// target after the current index.
			if (dir > 0)
			{
				for (int i = selectedItems.Count - 1; i >= 0; --i)
				{
					// With dir 1, an item at index 2 is passed target 4.
					selectedItems[i].MoveItem(selectedItems[i].Index + dir + 1);
				}
			}
			else
			{
				for (int i = 0; i < selectedItems.Count; ++i)
				{
					selectedItems[i].MoveItem(selectedItems[i].Index + dir);
				}
			}

			selectedItem.m_TreeNodeAdv.EnsureVisible();
            urManager.EndAction();
			treeView.EndUpdate();

		}

		/// <summary>
		/// Single-item form of MoveItems with the same target rule. It opens no undo action of its
		/// own.
		/// </summary>
		public void MoveItem(int dir, EntityUI item)
		{
			if (dir > 0)
			{
				item.MoveItem(item.Index + dir + 1);
			}
			else
			{
				item.MoveItem(item.Index + dir);
			}
		}

		/// <summary>
		/// Runs only outside loading, so undo and redo replays do not cascade. It removes every
		/// module link to a deleted module and every frame link to a deleted frame, then removes
		/// the entity's children one at a time.
		/// </summary>
		private void AfterDeleteEntity(EntityUI entity)
		{
			if (!loading)
			{
				// ImplicitUndo stays raised while the cascaded removals are recorded and is
				// lowered at the end.
				urManager.ImplicitUndo = true;
				switch (entity.EntityType)
				{
					case eTreeRootType.Module:
						/// Removing all ModuleLinks which are related with this module
						ModuleLinkUI ml = null;
						// A frame can hold several links to the same module, so the lookup repeats
						// until it finds none left in that frame.
						foreach (FrameUI f in Frames.Items)
						{
							do
							{
								ml = f.GetModuleLinkByModule(entity as ModuleUI);
								if (ml != null)
								{
									RemoveItem(ml);
								}
							} while (ml != null);
						}
						break;

					case eTreeRootType.Frame:
						/// Removing all FrameLinks which are related with this Frame
						FrameLinkUI fl = null;
						foreach (AnimationUI a in Animations.Items)
						{
							do
							{
								fl = a.GetFrameLinkByFrame(entity as FrameUI);
								if (fl != null)
								{
									RemoveItem(fl);
								}
							} while (fl != null);
						}
						break;
				}
				// Always removes child 0. This ends only because each RemoveItem call takes the
				// child out of entity.Items.
				while (entity.Items.Count > 0)
				{
					RemoveItem(entity.Items[0]);
				}
				urManager.ImplicitUndo = false;
			}
		}

		/// <summary>
		/// Detaches the entity, drops it from the selection and, outside loading, records a delete
		/// entry and runs the cascade in AfterDeleteEntity.
		/// </summary>
		public override void RemoveItem(EntityUI entity)
		{
			// A negative Index means the entity is already detached, so calling this a second time
			// does nothing.
			if (entity.Index < 0) return;
			// The index is read before detaching so the delete entry can re-insert at the same
			// spot.
			int index = entity.Index;
			selectedItems.Remove(entity);
			// Removing the root only clears m_Root; there is no parent list to leave.
			if (entity.Parent == null)
			{
				m_Root = null;
			}
			else
			{
				entity.SelfRemove();
			}

			if (!loading)
			{
				// The entity's own entry is added before the cascade, so the cascaded removals
				// follow it within the same action.
				UREntryDeleteEntity delEntry = new UREntryDeleteEntity();
				delEntry.SetObject(entity);
				delEntry.pos = index;
				if (urManager.CurrentAction != null)
				{
					urManager.CurrentAction.AddEntry(delEntry);
					AfterDeleteEntity(entity);
				}
				else
				{
					urManager.BeginAction("Delete Entity");
					urManager.CurrentAction.AddEntry(delEntry);
					AfterDeleteEntity(entity);
					urManager.EndAction();
				}
			}
		}

        /// <summary>
        /// Always asks the base for an icon with cleanUp false and reports success, whatever the
        /// argument.
        /// </summary>
        public override bool MakeIcon(bool cleanUp)
        {
			base.MakeIcon(false);
            return true;
        }

        /// <summary>
        /// Walks the whole subtree and copies the root's IconSize into each entity.
        /// </summary>
        public void RefreshImageList(EntityUI ent)
        {
            ent.IconSize = m_Root.IconSize;
            foreach (EntityUI item in ent.Items)
            {
                RefreshImageList(item);
            }
        }

        public void SetIcon(EntityUI ent)
        {
        }

        /// <summary>
        /// Only repaints the tree.
        /// </summary>
        public void RemoveIcon(EntityUI ent)
        {
            treeView.Refresh();
        }

        public int SelectedImageIndex
        {
            set
            {
                SpriteImages.SetImage(value);                
            }
            get { return SpriteImages.selectedImage; }
        }

        [Browsable(false)]
        public SpriteImageUI SelectedImage
        {
            // Indexes Items with selectedImage directly, so a negative selection throws. Paint
            // checks SelectedImageIndex >= 0 first.
            get { return SpriteImages.Items[SpriteImages.selectedImage] as SpriteImageUI; }
            set { SpriteImages.SetImage(value.Index); }
        }

        /// <summary>
        /// Returns null for any id outside 0..Count-1.
        /// </summary>
        public Image GetImage(int id)
        {
			if (id < 0 || id >= SpriteImages.Count) return null;
            return SpriteImages.GetImage(id).Image;
        }

        /// <summary>
        /// Draws nothing for an out-of-range image id.
        /// </summary>
        public void DrawRegion(Graphics g, int ImageId, int x_dest, int y_dest, RectangleF source)
        {
			if (ImageId < 0 || ImageId >= SpriteImages.Count) return;
            GraphicUtils.DrawRegion(g, GetImage(ImageId), x_dest, y_dest, source);
        }

        public void DrawRegion(Graphics g, int ImageId, int x_dest, int y_dest, int w_dest, int h_dest, RectangleF source)
        {
			if (ImageId < 0 || ImageId >= SpriteImages.Count) return;
            GraphicUtils.DrawRegion(g, GetImage(ImageId), x_dest, y_dest, w_dest, h_dest, source);
        }

        /// <summary>
        /// Wraps a new SpriteImage built from the file path and appends it to both the model and
        /// the UI list.
        /// </summary>
        public SpriteImageUI AddImage(string path)
        {
            SpriteImage sprImg = new SpriteImage(path);

            Entity.m_SpriteImages.AddImage(sprImg);
            
            SpriteImageUI isp = new SpriteImageUI(sprImg);
            SpriteImages.AddImage(isp);
            return isp;
        }

        /// <summary>
        /// Modules.SwitchImageId gets the old and new index only when SpriteImages.MoveImage
        /// reports success.
        /// </summary>
        public void MoveImage(int dir, int imageId)
        {
            if (SpriteImages.MoveImage(dir, imageId))
                Modules.SwitchImageId(imageId, imageId + dir);
        }

		/// <summary>
		/// This function is same logically but not precisely same as ModuleLinkUI.MoveItems
		/// It's a bit slower but there is no need to write special undo functions for this purpose.
		/// </summary>
		/// <param name="dir"></param>
		public void MoveImages(int dir)
		{
            // Same ordering as MoveItems: sorted by index, and walked from the end when moving
            // down. Every selected item must be a SpriteImageUI.
            selectedItems.Sort(TreeComp);
            
            // simg.Index is read at call time, so it reflects moves already made in this loop.
            if (dir > 0)
			{
				for (int i = selectedItems.Count - 1; i >= 0; --i)
				{
					SpriteImageUI simg = selectedItems[i] as SpriteImageUI;
					MoveImage(dir, simg.Index);
				}
			}
			else
			{
				for (int i = 0; i < selectedItems.Count; ++i)
				{
					SpriteImageUI simg = selectedItems[i] as SpriteImageUI;
					MoveImage(dir, simg.Index);
				}
			}
            
            // Thumbnails are repainted once after all moves.
            SpriteImages.ThumbsControl.Refresh();
		}

        /// <summary>
        /// Wraps removal of the selected image in one undo action; always reports true.
        /// </summary>
        public bool RemoveCurrentImage()
        {
            urManager.BeginAction("Delete Current Image");
            RemoveImage(SelectedImageIndex);
			urManager.EndAction();
            return true;
        }

        /// <summary>
        /// Removes an image and, through the module group, the modules bound to it, then renumbers
        /// the image ids of later modules. Entries from that follow-up work are recorded with
        /// ImplicitUndo raised.
        /// </summary>
        public bool RemoveImage(int id)
        {
            // A negative result skips the module updates.
            int lastId = SpriteImages.RemoveImage(id);
			urManager.ImplicitUndo = true;
            if (lastId >= 0)
            {
                Modules.RemoveModuleByImageId(lastId);

                // The loop runs up to the count after removal. Removing image 1 of 4 leaves Count
                // 3, so the calls are ChangeImageId(1,2), (2,3) and (3,4).
                for (int i = lastId; i <= SpriteImages.Count; ++i)
                {
                    Modules.ChangeImageId(i, i + 1);
                }
            }
			urManager.ImplicitUndo = false;
            PaintableArea.Refresh();
            return true;
        }

        /// <summary>
        /// Clones the module and inserts the model copy and its UI wrapper at the same index, so
        /// both lists stay aligned.
        /// </summary>
        public ModuleUI GenerateModule(ModuleUI m, int index)
        {
            Module module = m.Entity.Clone();
            // The clone's id is reset to -1 so it does not carry the source module's id.
            module.m_nId = -1;
            Entity.m_Modules.Items.Insert(index, module);
            ModuleUI mod = new ModuleUI(module);
            Modules.AddModule(mod, index);

            return mod;
        }

        /// <summary>
        /// Inserts a blank module at index for the given image; a negative imageId returns null and
        /// adds nothing.
        /// </summary>
        public ModuleUI GenerateModule(int index, int imageId)
        {
			if (imageId < 0) return null;
            Module module = new Module();
            Entity.m_Modules.Items.Insert(index, module);
            ModuleUI mod = new ModuleUI(module);
            Modules.AddModule(mod, index);

            // The image is set through the UI object after it is added.
            mod.ImageId = imageId;

            return mod;
        }

        /// <summary>
        /// Appends a module with region r. The model insert comes first, but Modules.Count is the
        /// UI count, which is still the old value at both inserts, so with 5 modules both use index
        /// 5.
        /// </summary>
        public ModuleUI GenerateModule(System.Drawing.Rectangle r, int imageId)
        {
			if (imageId < 0) return null;
            Module module = new Module();
            module.m_Region = r;
            Entity.m_Modules.Items.Insert(Modules.Count, module);
            ModuleUI mod = new ModuleUI(module);
            Modules.AddModule(mod, Modules.Count);

            mod.ImageId = imageId;

            return mod;
        }

        /// <summary>
        /// Uses the selected image; with no selection the index is negative and null is returned.
        /// </summary>
        public ModuleUI GenerateModule(int index)
        {
            return GenerateModule(index, SelectedImageIndex);
        }

        /// <summary>
        /// Ascending order by Index; both entities must be non-null.
        /// </summary>
        private int CompareEntityByIndex(EntityUI item1,EntityUI item2)
        {
            if (item1.Index > item2.Index) return 1;
            if (item1.Index < item2.Index) return -1;
            return 0;
        }

        /// <summary>
        /// Cuts each selected module into a left and a right half as one undo action. Every frame
        /// link that uses the module gets a companion link to the new right half, placed so the two
        /// halves cover the old area in the link's rotated space.
        /// </summary>
        public void SplitHorizontal()
        {
            // The loop walks this copy, because generating modules and links changes the live
            // lists.
            List<EntityUI> tmp = new List<EntityUI>();
            List<TreeNodeAdv> selectNodes = new List<TreeNodeAdv>();
            tmp.AddRange(selectedItems);
            urManager.BeginAction("SplitH");
            selectedItems.Sort(CompareEntityByIndex);
            treeView.BeginUpdate();

            for (int i = 0; i < tmp.Count; ++i)
            {
                ModuleUI m = tmp[i] as ModuleUI;
                ModuleUI first = GenerateModule(m, m.Index + 1);

                urManager.PushActionByObject(first);
                // The original keeps the floor of half the width and the clone takes the rest.
                // Width 7 at X 10 becomes 3 at X 10 plus 4 at X 13.
                m.Width = m.Width >>1;
                first.Width -= m.Width;
                first.X += m.Width;
                selectNodes.Add(first.m_TreeNodeAdv);
                foreach (FrameUI f in Frames.Items)
                {
                    List<EntityUI> mllist = new List<EntityUI>();
                    mllist.AddRange(f.Items);
                    foreach (ModuleLinkUI ml in mllist)
                    {
                        // Links are scanned from a copy of f.Items, because GenerateModuleLink
                        // inserts into that list.
                        if (ml.ModuleID == m.Id)
                        {
                            float oldWidth = ml.Width;
                            // The offset is half the old width along the link's rotated x axis.
                            // With Angle 0 and width 7, (int)(1 × 3.5) moves the new link 3 pixels
                            // right.
                            float newX = ml.X + (int)(MathUtils.Cos(ml.Angle) * (oldWidth / 2f));
                            float newY = ml.Y + (int)(MathUtils.Sin(ml.Angle) * (oldWidth / 2f));
                            // The companion is inserted at ml.Index, just before the original link
                            // in the frame's draw order.
                            ModuleLinkUI newMl = this.GenerateModuleLink(f, first, ml.Index);
                            // Link widths split the same way as module widths: 7 becomes 3 for the
                            // original and 4 for the companion.
                            ml.Width = (int)oldWidth / 2;

                            newMl.X = (int)newX;
                            newMl.Y = (int)newY;
                            newMl.Height = ml.Height;
                            newMl.Width = (int)oldWidth - ml.Width;
                            newMl.Angle = ml.Angle;
                            newMl.Color = ml.Color;
                            newMl.Alpha = ml.Alpha;
                        }
                    }
                }
                // PushActionByObject and PopAction bracket the edits made for each module.
                urManager.PopAction();
            }

            treeView.EndUpdate();

            urManager.EndAction();
            treeView.SelectNodes(selectNodes);
            PaintableArea.Refresh();
        }

        /// <summary>
        /// Vertical counterpart of SplitHorizontal: heights are halved, the clone sits below, and
        /// link offsets follow the rotated y axis. This loop walks the sorted selectedItems itself
        /// rather than the copy.
        /// </summary>
        public void SplitVertical()
        {
			List<EntityUI> tmp = new List<EntityUI>();
            List<TreeNodeAdv> selectNodes = new List<TreeNodeAdv>();
			tmp.AddRange(selectedItems);
            urManager.BeginAction("SplitV");
            selectedItems.Sort(CompareEntityByIndex);
            treeView.BeginUpdate();
            for (int i = 0; i < selectedItems.Count; ++i)
            {
                ModuleUI ml = selectedItems[i] as ModuleUI;
                ModuleUI first = GenerateModule(ml, ml.Index + 1);

                urManager.PushActionByObject(first);
                // Height 9 becomes 4 for the original and 5 for the clone, which starts 4 pixels
                // lower.
                ml.Height = ml.Height >> 1;
                first.Height -= ml.Height;
                first.Y += ml.Height;
                selectNodes.Add(first.m_TreeNodeAdv);
                foreach (FrameUI f in Frames.Items)
                {
                    List<EntityUI> mllist = new List<EntityUI>();
                    mllist.AddRange(f.Items);
                    foreach (ModuleLinkUI m in mllist)
                    {
                        if (m.ModuleID == ml.Id)
                        {
                            float oldHeight = m.Height;
                            // The rotated y axis is (-sin, cos), so with Angle 0 the new link
                            // moves only in y, by half the old height.
                            float newX = m.X - (int)(MathUtils.Sin(m.Angle) * (oldHeight / 2f));
                            float newY = m.Y + (int)(MathUtils.Cos(m.Angle) * (oldHeight / 2f));
                            ModuleLinkUI newMl = this.GenerateModuleLink(f, first, m.Index);
                            m.Height = (int)oldHeight / 2;

                            newMl.X = (int)newX;
                            newMl.Y = (int)newY;
                            newMl.Height = (int)oldHeight - m.Height;
                            newMl.Width = m.Width;
                            newMl.Angle = m.Angle;
                            newMl.Color = m.Color;
                            newMl.Alpha = m.Alpha;
                        }
                    }
                }
                urManager.PopAction();
            }

            treeView.EndUpdate();

            urManager.EndAction();
            treeView.SelectNodes(selectNodes);

            PaintableArea.Refresh();
        }

        /// <summary>
        /// Merges all selected modules into the first one, giving it their bounding box, after the
        /// user confirms. Each merged module is removed through RemoveItem, which also deletes its
        /// links from frames.
        /// </summary>
        public void MergeModule()
        {
            ModuleUI first = selectedItems[0] as ModuleUI;
            
            DialogResult dr = MessageBox.Show("Are you sure you want to merge selected modules?\n " +
                        "This action will automatically delete modules from frames!\n " +
                        "All modules will be merged into module: \"" + first.Name + "\";id=" + first.Id,
                        "Confirm Delete",
                        MessageBoxButtons.YesNo);
            if (dr != DialogResult.Yes) return;

            urManager.BeginAction("MergeModule");
            treeView.BeginUpdate();
            // i never advances: RemoveItem takes the merged module out of selectedItems, so the
            // next module moves to index 1.
            for (int i = 1; i < selectedItems.Count; )
            {
                ModuleUI second = selectedItems[i] as ModuleUI;
                // Width and height are computed while first.X and first.Y still hold their old
                // values. With first (0,0,4,4) and second (6,2,3,3), the result is width 9, height
                // 5, X 0, Y 0.
                first.Width = Math.Max(first.X + first.Width, second.X + second.Width) - Math.Min(first.X, second.X);
                first.Height = Math.Max(first.Y + first.Height, second.Y + second.Height) - Math.Min(first.Y, second.Y);
                first.X = Math.Min(first.X, second.X);
                first.Y = Math.Min(first.Y, second.Y);
                RemoveItem(second);
            }
            treeView.EndUpdate();
            urManager.EndAction();
            first.m_TreeNodeAdv.IsSelected = true;
            PaintableArea.Refresh();
        }

		/// <summary>
		/// Set by InitScan; tells GenerateModule(Point) to allocate a fresh visited mask.
		/// </summary>
		private bool realloc = true;
        /// <summary>
        /// Finds the largest background-only rectangle inside module m, reading pixels from the
        /// selected image. It returns it in image coordinates, or Rectangle.Empty when m has no
        /// background pixel.
        /// </summary>
        private Rectangle GetBiggestUnusedRect(ModuleUI m)
		{
			int[,] bmpData = new int[m.Height, m.Width];

			Bitmap b = SelectedImage.Image as Bitmap;
			// Pixels are read as 32-bit values, 4 bytes each, so the image must use a 32-bit
			// format and m must lie inside it.
			BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadOnly, b.PixelFormat);

			unsafe
			{
				for (int j = 0; j < m.Height; ++j)
				{
					byte* ptr = (byte*)data.Scan0;
					// Row start = Scan0 + Stride × (m.Y + j), plus 4 bytes per column up to m.X.
					ptr += data.Stride * (m.Y + j) + m.X * 4;
					for (int i = 0; i < m.Width; ++i)
					{
						bmpData[j, i] = 0;
						if ((*((int*)ptr)) != backColor)
						{
							// Non-background pixels are marked -1 and background pixels 0 for the
							// pass below.
							bmpData[j, i] = -1;
						}
						ptr += 4;
					}
				}
			}

			b.UnlockBits(data);

			int x1, x2;
			int y1, y2;
			int w, h;
			int rx, ry;
			rx = -1;
			ry = -1;
			w = 0;
			h = 0;
			// Dynamic pass from bottom-right to top-left. Each background cell gets a candidate
			// rectangle whose top-left corner is that cell, packed as (height << 16) | width and
			// built from the packed values of its right and lower neighbours. Widths and heights
			// therefore fit in 16 bits each.
			for (int j = m.Height - 1; j >= 0; --j)
			{
				for (int i = m.Width - 1; i >= 0; --i)
				{
					if (bmpData[j, i] == 0)
					{
						x1 = 0; x2 = 0;
						y1 = 0; y2 = 0;
						bool dind1 = false, dind2 = false;

						// At the right or bottom edge the neighbour values default to 1.
						if (i < m.Width - 1)
						{
							x1 = bmpData[j, i + 1] & 0xffff;
							x2 = bmpData[j, i + 1] >> 16 & 0xffff;
							if (bmpData[j, i + 1] != 0)
								dind1 = true;
						}
						else
						{
							x1 = 1;
							x2 = 1;
						}

						if (j < m.Height - 1)
						{
							y1 = bmpData[j + 1, i] & 0xffff;
							y2 = bmpData[j + 1, i] >> 16 & 0xffff;
							if (bmpData[j + 1, i] != 0)
								dind2 = true;
						}
						else
						{
							y1 = 1;
							y2 = 1;
						}

						// a/b are the smaller and larger of the two width estimates (a1, b1) and
						// height estimates (a2, b2); the +1 extends a background neighbour's run
						// to include this cell. For example, in the last row, the cell left of a
						// packed (1,1) cell gets x1 1 with dind1 set and y1 1, so b1 is 2; a2 × b1
						// = 2 beats 1 and gives width 2, height 1.
						int a1 = Math.Max(1, Math.Min(x1 + (dind1 ? 1 : 0), y1));
						int b1 = Math.Max(1, Math.Max(x1 + (dind1 ? 1 : 0), y1));
						int a2 = Math.Max(1, Math.Min(x2, y2 + (dind2 ? 1 : 0)));
						int b2 = Math.Max(1, Math.Max(x2, y2 + (dind2 ? 1 : 0)));

						int sx = a1;
						int sy = a2;
						if (a1 * b2 > sx * sy)
						{
							if (b2 == y2 + (dind2 ? 1 : 0))
							{
								sx = a1;
								sy = b2;
							}
						}
						if (a2 * b1 > sx * sy)
						{
							if (b1 == x1 + (dind1 ? 1 : 0))
							{
								sx = b1;
								sy = a2;
							}
						}

						// Keeps the largest area found so far.
						if (sx * sy > w * h)
						{
							w = sx; h = sy;
							rx = i; ry = j;
						}
						else
							if (sx * sy == w * h)
							{
								int S1, S2;
								S1 = 0;
								S2 = 0;
								// For equal areas, S counts how many sides of the module the
								// rectangle touches. The new candidate wins if it touches more
								// sides, or touches as many and is closer to square.
								if (rx == 0)
									S1++;
								if (rx + w == m.Width)
									S1++;
								if (ry == 0)
									S1++;
								if (ry + h == m.Height)
									S1++;

								if (i == 0)
									S2++;
								if ((i + sx) == m.Width)
									S2++;
								if (j == 0)
									S2++;
								if (j + sy == m.Height)
									S2++;

								// Among equal areas, rectangles against the module's border are
								// preferred.
								if ((S1 < S2)||((S1 == S2)&&(Math.Abs(sx - sy) < Math.Abs(w - h))))
								{
									w = sx; h = sy;
									rx = i; ry = j;
								}
							}

						// The packed value stays in the cell for its left and upper neighbours to
						// read.
						bmpData[j, i] = (sy << 16) | sx;

					}
					else
					{
						bmpData[j, i] = 0;
					}
				}
			}

			// Zero size means no background cell was found.
			if (w == 0 || h == 0)
				return Rectangle.Empty;

			// rx and ry are relative to the module, so the module origin is added back.
			return new Rectangle(m.X + rx, m.Y + ry, w, h);
		}

        /// <summary>
        /// Cuts module m into up to nine pieces on a 3×3 grid around r, then drops empty pieces and
        /// r itself and merges neighbours that share a full edge. For m (0,0,10,10) and r
        /// (0,0,4,10), only (4,0,6,10) is left; if r covers all of m, the list is empty.
        /// </summary>
        private List<Rectangle> SplitModule(ModuleUI m, Rectangle r)
        {
            List<Rectangle> lr = new List<Rectangle>();
            // The first row lies above r, the middle row level with r, the last row below it; in
            // each row the pieces are left of r, level with r, and right of r.
            lr.Add(new Rectangle(m.X, m.Y, r.X - m.X, r.Y - m.Y));
            lr.Add(new Rectangle(r.X, m.Y, r.Width, r.Y - m.Y));
            lr.Add(new Rectangle(r.Right, m.Y, m.Region.Right - r.Right, r.Y - m.Y));

            lr.Add(new Rectangle(m.X, r.Y, r.X - m.X, r.Height));
            lr.Add(new Rectangle(r.X, r.Y, r.Width, r.Height));
            lr.Add(new Rectangle(r.Right, r.Y, m.Region.Right - r.Right, r.Height));

            lr.Add(new Rectangle(m.X, r.Bottom, r.X - m.X, m.Region.Bottom - r.Bottom));
            lr.Add(new Rectangle(r.X, r.Bottom, r.Width, m.Region.Bottom - r.Bottom));
            lr.Add(new Rectangle(r.Right, r.Bottom, m.Region.Right - r.Right, m.Region.Bottom - r.Bottom));

            for (int i = 0; i < lr.Count; )
            {
                Rectangle t = lr[i];
                // Zero-size pieces and the rectangle r itself are removed; i advances only when
                // nothing is removed.
                if (t.Width == 0 || t.Height == 0 || t == r)
                {
                    lr.Remove(t);
                }
                else
                    i++;
            }

            for (int i = 0; i < lr.Count - 1; ++i)
            {
                Rectangle t = lr[i];
                for (int j = i + 1; j < lr.Count; )
                {
                    Rectangle t1 = lr[j];
                    // Two pieces merge if they have the same left and right edges and touch
                    // vertically, or the same top and bottom edges and touch horizontally. The
                    // merged piece stays at i and is compared again with the rest.
                    if (t.Left == t1.Left && t.Right == t1.Right && t.Bottom == t1.Top)
                    {
                        t = Rectangle.Union(t, t1);
                        lr[i] = t;
                        lr.Remove(t1);
                    }
                    else
                        if (t.Top == t1.Top && t.Bottom == t1.Bottom && t.Right == t1.Left)
                        {
                            t = Rectangle.Union(t, t1);
                            lr[i] = t;
                            lr.Remove(t1);
                        }
                        else
                            j++;
                }
            }

            return lr;
        }

        /// <summary>
        /// Places mlNew so it shows newModule the way ml showed the whole originalRect. The module
        /// offset is scaled into link space, rotated by the link angle, added to the link position,
        /// and the size is scaled the same way.
        /// </summary>
        private void UpdateModuleLinkParam(Rectangle originalRect, ModuleLinkUI ml, ModuleLinkUI mlNew, ModuleUI newModule)
        {
            // The offset is scaled by the link-to-module size ratio. Original width 10, link width
            // 20 and new X 4 give dw = 4 × 20 / 10 = 8; the integer division truncates.
            int dw = (newModule.X - originalRect.X) * ml.Width / originalRect.Width;
            int dh = (newModule.Y - originalRect.Y) * ml.Height / originalRect.Height;
            double dist = MathUtils.Distance(dw, dh);
            // Rotates (dw, dh) by the link angle; at Angle 0 this is ml.X + 8 and ml.Y + dh.
            int x = ml.X + (int)(MathUtils.Cos(ml.Angle) * dw - MathUtils.Sin(ml.Angle) * dh);
            int y = ml.Y + (int)(MathUtils.Sin(ml.Angle) * dw + MathUtils.Cos(ml.Angle) * dh);
            mlNew.X = x;
            mlNew.Y = y;
            // In the same example, a new module width of 6 gives a link width of 12.
            mlNew.Width = newModule.Width * ml.Width / originalRect.Width;
            mlNew.Height = newModule.Height * ml.Height / originalRect.Height;
        }

        /// <summary>
        /// For every link to moduleId in every frame, either adds a new link to newModule before it
        /// or, with generateNewML false, updates that link in place. Either way the result is
        /// positioned by UpdateModuleLinkParam.
        /// </summary>
        private void GenerateModuleLinksOptimalSplit(Rectangle originalRectangle, int moduleId, ModuleUI newModule, bool generateNewML)
        {
            foreach (FrameUI f in Frames.Items)
            {
                List<EntityUI> mllist = new List<EntityUI>();
                mllist.AddRange(f.Items);
                foreach (ModuleLinkUI ml in mllist)
                {
                    if (ml.ModuleID == moduleId)
                    {
                        // In the in-place case newMl and ml are the same object, so the copies
                        // below change nothing.
                        ModuleLinkUI newMl = ml;
                        if (generateNewML)
                        {
                            newMl = this.GenerateModuleLink(f, newModule, ml.Index);
                        }
                        UpdateModuleLinkParam(originalRectangle, ml, newMl, newModule);

                        newMl.Angle = ml.Angle;
                        newMl.Color = ml.Color;
                        newMl.Alpha = ml.Alpha;
                    }
                }
            }
        }

        /// <summary>
        /// For each selected module, cuts away its largest background rectangle and replaces the
        /// module with the pieces around it. Links in frames are adjusted so each piece appears
        /// where it did, and modules that are entirely background are deleted. All of this is one
        /// undo action.
        /// </summary>
        public void OptimalSplitModule()
        {
            List<TreeNodeAdv> selectNodes = new List<TreeNodeAdv>();
            List<ModuleUI> deleteList = new List<ModuleUI>();

            treeView.SuspendLayout();
            treeView.BeginUpdate();
            // Turning this off keeps InsertItem from selecting and scrolling to each generated
            // module.
            ensureVisibility = false;

            urManager.BeginAction("OptimalSplit");

            for (int i = 0; i < selectedItems.Count; i++)
            {
                ModuleUI m = selectedItems[i] as ModuleUI;
                selectNodes.Add(m.m_TreeNodeAdv);

                Rectangle moduleRect = GetBiggestUnusedRect(m);
                if (!moduleRect.IsEmpty)
                {
                    List<Rectangle> lr = SplitModule(m, moduleRect);
					if (lr.Count > 0)
					{
						urManager.PushActionByObject(m);
						// Pieces 1.. become clones inserted right after m. Going from last to
						// first leaves them in ascending order after m.
						for (int j = lr.Count - 1; j > 0; --j)
						{
							// Clones are made while m still has its full region, because the link
							// placement below measures against m.Region.
							ModuleUI first = GenerateModule(m, m.Index + 1);
							first.Region = lr[j];
							first.Name = first.Name + j;
							selectNodes.Add(first.m_TreeNodeAdv);

							GenerateModuleLinksOptimalSplit(m.Region, m.Id, first, true);
						}
						// The full region is saved before m shrinks to piece 0, and m's existing
						// links are then moved with it as the reference.
						Rectangle orig = m.Region;
						m.X = lr[0].X;
						m.Y = lr[0].Y;
						m.Width = lr[0].Width;
						m.Height = lr[0].Height;
						GenerateModuleLinksOptimalSplit(orig, m.Id, m, false);

						urManager.PopAction();
					}
					else
					{
                        // An empty piece list means the module was all background.
                        deleteList.Add(m);
					}
				}
            }

            // Deleting waits until the loop ends, because RemoveItem changes selectedItems, which
            // the loop walks.
            foreach(ModuleUI m in deleteList)
            {
                RemoveItem(m);
            }

            ensureVisibility = true;

            treeView.EndUpdate();
            treeView.ResumeLayout();
            treeView.SelectNodes(selectNodes);

            urManager.EndAction();
            PaintableArea.Refresh();
        }

		/// <summary>
		/// Genearate empty Frame
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
        public FrameUI GenerateFrame(int index)
        {
            // Model and UI lists receive the new frame at the same index.
            Frame frame = new Frame();            
            Entity.m_Frames.Items.Insert(index, frame);
            FrameUI framUI = new FrameUI(frame);
            Frames.AddFrame(framUI, index);
            return framUI;
        }

        /// <summary>
        /// Clones the frame with its id reset to -1 and inserts it at index in both lists.
        /// </summary>
        public FrameUI GenerateFrame(FrameUI frame, int index)
        {
            Frame frm = frame.Entity.Clone();
            frm.m_nId = -1;
            Entity.m_Frames.Items.Insert(index, frm);
            FrameUI framUI = new FrameUI(frm);
            Frames.AddFrame(framUI, index);
            return framUI;
        }

        /// <summary>
        /// Inserts a link with module id -1 at index in both the frame model and its UI.
        /// </summary>
        public ModuleLinkUI GenerateModuleLink(FrameUI frame, int index)
        {
            ModuleLink mLink = new ModuleLink(-1);           
            frame.Entity.Items.Insert(index, mLink);
            ModuleLinkUI mLinkUI = new ModuleLinkUI(mLink);
            frame.AddModuleLink(mLinkUI, index);
            return mLinkUI;
        }

        /// <summary>
        /// Clones an existing link with its id reset to -1 and inserts it at index.
        /// </summary>
        public ModuleLinkUI GenerateModuleLink(FrameUI frame, ModuleLinkUI mod, int index)
        {
            ModuleLink mLink = mod.Entity.Clone();
            mLink.m_nId = -1;
            frame.Entity.Items.Insert(index, mLink);
            ModuleLinkUI mLinkUI = new ModuleLinkUI(mLink);
            frame.AddModuleLink(mLinkUI, index);
            return mLinkUI;
        }

        /// <summary>
        /// Generate ModuleLink based on current selected frame and module
        /// </summary>
        /// <param name="mod"></param>
        /// <returns></returns>
        public ModuleLinkUI GenerateModuleLink(ModuleUI mod)
        {
            // A selected frame gets the link at its end (index = its Count); a selected link gets
            // it right after itself in its frame. Any other selection returns null.
            if (selectedItem != null)
            {
                if (selectedItem is FrameUI)
                {
                    return this.GenerateModuleLink(selectedItem as FrameUI, mod, selectedItem.Count);
                }
                if (selectedItem is ModuleLinkUI)
                {
                    FrameUI frame = selectedItem.Parent as FrameUI;                    
                    return this.GenerateModuleLink(frame, mod, selectedItem.Index + 1);
                }
            }
            return null;
        }

        /// <summary>
        /// The new link points at mod.Id and starts at the module's own size.
        /// </summary>
        public ModuleLinkUI GenerateModuleLink(FrameUI frame, ModuleUI mod, int index)
        {
            ModuleLink mLink = new ModuleLink(mod.Id);
            mLink.m_nWidth = mod.Width;
            mLink.m_nHeight = mod.Height;
            frame.Entity.Items.Insert(index, mLink);
            ModuleLinkUI mLinkUI = new ModuleLinkUI(mLink);
            frame.AddModuleLink(mLinkUI, index);
            return mLinkUI;
        }

        /// <summary>
        /// Inserts an empty animation at index in both lists.
        /// </summary>
        public AnimationUI GenerateAnimation(int index)
        {
            Animation animation = new Animation();
            Entity.m_Animations.Items.Insert(index, animation);
            AnimationUI animUI = new AnimationUI(animation);            
            Animations.AddAnimation(animUI, index);
            return animUI;
        }

        /// <summary>
        /// Clones an animation with its id reset to -1.
        /// </summary>
        public AnimationUI GenerateAnimation(AnimationUI anm, int index)
        {
            Animation anim = anm.Entity.Clone();
            anim.m_nId = -1;
            Entity.m_Animations.Items.Insert(index, anim);
            AnimationUI animUI = new AnimationUI(anim);
            Animations.AddAnimation(animUI, index);
            return animUI;            
        }

        /// <summary>
        /// Inserts a frame link with frame id -1.
        /// </summary>
        public FrameLinkUI GenerateFrameLink(AnimationUI anim, int index)
        {
            FrameLink fLink = new FrameLink(-1);            
            anim.Entity.Items.Insert(index, fLink);
            FrameLinkUI fLinkUI = new FrameLinkUI(fLink);            
            anim.AddFrameLink(fLinkUI, index);
            return fLinkUI;
        }

        /// <summary>
        /// Clones a frame link, takes its width and height from the UI object, and resets the id to
        /// -1.
        /// </summary>
        public FrameLinkUI GenerateFrameLink(AnimationUI anim, FrameLinkUI frame, int index)
        {
            FrameLink fLink = frame.Entity.Clone();
            fLink.m_nWidth = frame.Width;
            fLink.m_nHeight = frame.Height;
            fLink.m_nId = -1;
            anim.Entity.Items.Insert(index, fLink);
            FrameLinkUI fLinkUI = new FrameLinkUI(fLink);
            anim.AddFrameLink(fLinkUI, index);
            return fLinkUI;
        }

        /// <summary>
        /// Generate FrameLink based on current selected animation and frame
        /// </summary>
        /// <param name="frm"></param>
        /// <returns></returns>
        public FrameLinkUI GenerateFrameLink(FrameUI frm)
        {
            // Same placement rule as GenerateModuleLink(ModuleUI): end of a selected animation, or
            // just after a selected frame link, otherwise null.
            if (selectedItem != null)
            {
                if (selectedItem is AnimationUI)
                {
                    return this.GenerateFrameLink(selectedItem as AnimationUI, frm, selectedItem.Count);
                }
                if (selectedItem is FrameLinkUI)
                {
                    AnimationUI anim = selectedItem.Parent as AnimationUI;
                    return this.GenerateFrameLink(anim, frm, selectedItem.Index + 1);
                }
            }
            return null;
        }

        public FrameLinkUI GenerateFrameLink(AnimationUI anim, FrameUI frm, int index)
        {
            FrameLink fLink = new FrameLink(frm.Id);
            // Frame sizes are truncated to int for the link.
            fLink.m_nWidth = (int)frm.Width;
            fLink.m_nHeight = (int)frm.Height;
            anim.Entity.Items.Insert(index, fLink);
            FrameLinkUI fLinkUI = new FrameLinkUI(fLink);
            anim.AddFrameLink(fLinkUI, index);
            return fLinkUI;
        }

        /// <summary>
        /// Length of the flood-fill queue arrays. The queue does not wrap, so this caps how many
        /// positions one scan can enqueue.
        /// </summary>
        private static int SCAN_QUEUE_LEN = 262144;

        /// <summary>
        /// Makes the next GenerateModule(Point) call allocate a new mask, forgetting pixels visited
        /// by earlier scans.
        /// </summary>
        public void InitScan()
        {
            realloc = true;            
        }

        /// <summary>
        /// Runs the per-image search for every image and collects the tree nodes of all modules it
        /// creates.
        /// </summary>
        public List<TreeNodeAdv> FindAllModules()
        {
            List<TreeNodeAdv> ret = new List<TreeNodeAdv>();
            for (int i = 0; i < SpriteImages.Count; ++i)
            {
                ret.AddRange(FindAllModules(i));
            }
            return ret;
        }

        public eModuleFinderAlgorithm ModuleFinderAlgorithm = eModuleFinderAlgorithm.BRUTE_FORCE;
        /// <summary>
        /// Switches the image view to match the chosen algorithm, then tries to start a module at
        /// every pixel not yet covered. The view type is restored at the end, and one undo action
        /// covers the whole image.
        /// </summary>
        public List<TreeNodeAdv> FindAllModules(int imageId)
        {
            // The current view type is saved so it can be restored after the scan.
            eViewImageAs currentViewImageType = (SpriteImages.Items[imageId] as SpriteImageUI).ViewImageType;
            switch(ModuleFinderAlgorithm)
            {
                case eModuleFinderAlgorithm.TRUNCATE_IMAGE:
                    if ((currentViewImageType != eViewImageAs.BlackAndWhiteTruncated) ||
                        (currentViewImageType != eViewImageAs.NormalTruncatedWithAlfa) ||
                        (currentViewImageType != eViewImageAs.NormalTruncated) ||
                        (currentViewImageType != eViewImageAs.WhiteTruncatedWithAlfa))
                    {
                        (SpriteImages.Items[imageId] as SpriteImageUI).ViewImageType = eViewImageAs.NormalTruncated;
                        (SpriteImages.Items[imageId] as SpriteImageUI).TransformImage();
                    }
                    break;
                case eModuleFinderAlgorithm.BRUTE_FORCE:
                    if (currentViewImageType != eViewImageAs.Normal)
                    {
                        (SpriteImages.Items[imageId] as SpriteImageUI).ViewImageType = eViewImageAs.Normal;
                        (SpriteImages.Items[imageId] as SpriteImageUI).TransformImage();
                    }
                    break;
            }

            // A new mask per image; within this scan, pixels already flooded stay marked across
            // GenerateModule calls.
            this.InitScan();
            List<TreeNodeAdv> ret = new List<TreeNodeAdv>();
            if (imageId < 0 || imageId >= SpriteImages.Count) return ret;
            Image img = this.GetImage(imageId);

            urManager.BeginAction("Search modules for image: " + imageId);
            // Row-major scan over every pixel of the image.
            for (int y = 0; y < img.Height; ++y)
            {
                for (int x = 0; x < img.Width; ++x)
                {
                    // A point inside an existing module skips ahead by that module's width.
                    ModuleUI m = Modules.InEmptyAreaWP(x, y, imageId);
                    if (m != null)
                    {
                        x += m.Width;
                    }
                    else
                    {
                        // Creates a module from the region connected to this point, or returns
                        // null when nothing qualifies.
                        ModuleUI mi = GenerateModule(new Point(x, y), imageId);
                        if (mi != null)
                        {
                            ret.Add(mi.m_TreeNodeAdv);
                        }
                    }
                }
            }
            (SpriteImages.Items[imageId] as SpriteImageUI).ViewImageType = currentViewImageType;
            (SpriteImages.Items[imageId] as SpriteImageUI).TransformImage();
            urManager.EndAction();
            return ret;
        }

        /// <summary>
        /// Flood-fills from start and creates a module covering the bounding box of the filled
        /// region. It returns null when the image id is bad, start is already in a module, the hit
        /// test fails, or the start pixel has alpha 0.
        /// </summary>
        public ModuleUI GenerateModule(Point start, int imageId)
        {
            ///Don't generate modules if there are any errors
            if (imageId < 0 || imageId >= SpriteImages.Count) return null;
            if (Modules.InEmptyAreaWP(ref start, imageId) != null)
                return null;
            Bitmap image = this.GetImage(imageId) as Bitmap;
            if (image == null || SpriteImages.GetImage(imageId).HitTestWorldPoint(ref start) == null) return null;
            // Fully transparent start pixels never start a module.
            if (image.GetPixel(start.X, start.Y).A == 0) return null;
            int width = image.Width;
            int height = image.Height;
            // The mask is sized to the image and kept until InitScan or a first call asks for a
            // new one.
            if (mask == null || realloc)
            {
                realloc = false;
                mask = new bool[height, width];
            }
            // The bounding box starts as the single start pixel; scan grows it.
            wandRectangle.Location = start;
            wandRectangle.Width = 1;
            wandRectangle.Height = 1;
            scan(image, start.X, start.Y, imageId);

            // Regions narrower or shorter than 5 pixels are discarded, but their pixels stay
            // marked in the mask.
            if (wandRectangle.Width < 5 || wandRectangle.Height < 5) return null;
            ModuleUI ret = this.GenerateModule(Modules.Count, imageId);            
            ret.Region = wandRectangle;
            return ret;
          
        }
        /// <summary>
        /// Bounding box of the current flood fill, shared between GenerateModule and scan.
        /// </summary>
        private Rectangle wandRectangle = new Rectangle(0, 0, 1, 1);
        /// <summary>
        /// Queue coordinates for the breadth-first fill.
        /// </summary>
        private int[] qX = new int[SCAN_QUEUE_LEN];
        private int[] qY = new int[SCAN_QUEUE_LEN];
        /// <summary>
        /// When true the fill also follows diagonal neighbours, giving 8-connectivity.
        /// </summary>
        private bool scanDiagonals = true;

        /// <summary>
        /// Breadth-first fill from (_x, _y) over pixels that are not background and lie outside
        /// existing modules, growing wandRectangle to cover them.
        /// </summary>
        private void scan(Bitmap bmp, int _x, int _y, int imageId)
        {
            int x = _x;
            int y = _y;
            // qH is the next entry to read and qT the next free slot; the fill ends when they
            // meet.
            int qH = 0;
            int qT = 1;

            qX[qH] = x; qY[qH] = y;
            while (qH != qT)
            {
                x = qX[qH]; y = qY[qH]; qH++;
                // Out-of-range or already visited positions are skipped.
                if (x < 0 || x >= bmp.Width || y < 0 || y >= bmp.Height || mask[y, x]) continue;
                // Marked before the background test, so background pixels are not tested twice.
                mask[y, x] = true;

                // Background pixels and pixels inside existing modules stop the fill at that
                // point.
                if (bmp.GetPixel(x, y).ToArgb() == backColor || Modules.InEmptyAreaWP(x, y, imageId) != null)
                    continue;

                // Each accepted pixel neighbours one already inside, so it lies at most one pixel
                // outside the box and the box grows by one. With box (5,5,1,1) and pixel (4,6), X
                // becomes 4, width 2, height 2.
                if (x < wandRectangle.X)
                {
                    wandRectangle.X = x;
                    wandRectangle.Width++;
                }
                if (y < wandRectangle.Y)
                {
                    wandRectangle.Y = y;
                    wandRectangle.Height++;
                }

                // Right and Bottom are exclusive, so a pixel at Right extends the width by one.
                if (x >= wandRectangle.Right)
                {
                    wandRectangle.Width++;
                }
                if (y >= wandRectangle.Bottom)
                {
                    wandRectangle.Height++;
                }

                // Near the end of the array no more neighbours are queued, so a very large region
                // may be filled only partly.
                if (qT > SCAN_QUEUE_LEN - 4) continue;
                qX[qT] = x - 1; qY[qT++] = y;
                qX[qT] = x + 1; qY[qT++] = y;
                qX[qT] = x; qY[qT++] = y - 1;
                qX[qT] = x; qY[qT++] = y + 1;

                // Diagonals are queued only when enabled and while room remains.
                if (!scanDiagonals || qT > SCAN_QUEUE_LEN - 4) continue;
                qX[qT] = x - 1; qY[qT++] = y - 1;
                qX[qT] = x + 1; qY[qT++] = y + 1;
                qX[qT] = x + 1; qY[qT++] = y - 1;
                qX[qT] = x - 1; qY[qT++] = y + 1;
            }
        }

        /// <summary>
        /// Adds to the pan offset used by ApplyTransforms.
        /// </summary>
        public void Translate(float dx, float dy)
        {
            ox += dx;
            oy += dy;
        }

        /// <summary>
        /// Draws, under the pan and zoom, whatever fits the selected tree type, then removes the
        /// transform. A null Graphics does nothing.
        /// </summary>
        public void Paint(Graphics g, eTreeRootType type)
        {
            if (g == null) return;
            // Starting from identity keeps earlier transforms on g from adding up.
            g.ResetTransform();
            ApplyTransforms(ref g, eTransforms.All);

            switch (type)
            {
                case eTreeRootType.Module:
                case eTreeRootType.Modules:
                    if (SelectedImageIndex >= 0)
					{
                        SelectedImage.Draw(g);
					}
                    // The owning ChildSprite's option decides whether all modules on the selected
                    // image are drawn or only selected ones.
                    bool showAll = this.SpriteUI.csParent.optionsParams.ShowAllModule;
                    if (showAll)
					{
						foreach (ModuleUI m in Modules.Items)
						{
							if (m.ImageId == SelectedImageIndex)
								m.Draw(g);
						}
					}
                    else
					{
						foreach (ModuleUI m in Modules.Items)
						{
							if(m.m_bSelected)
							if (m.ImageId == SelectedImageIndex)
								m.Draw(g);
						}
					}

                    break;
                case eTreeRootType.ModuleLink:
                    // Collects frames already drawn, so a frame with several selected links is
                    // drawn only once.
                    List<EntityUI> tmp = new List<EntityUI>();
                    foreach (EntityUI item in selectedItems)
                    {                        
                        if (item.Parent != null)
                        {
                            FrameUI f = item.Parent as FrameUI;
                            if (!tmp.Contains(f))
                            {                                
                                f.Draw(g);
                                f.DrawSelection(g);
                                tmp.Add(f);
                            }
                        }
                    }
                    break;

                case eTreeRootType.Frame:
                    // Every selected item is cast to the type that matches the case, so the
                    // selection must hold only that type.
                    foreach (EntityUI item in selectedItems)
                    {
                        FrameUI f = item as FrameUI;
						f.Draw(g);
                    }
                    break;

                case eTreeRootType.FrameLink:
                    foreach (EntityUI item in selectedItems)
                    {                        
                        FrameLinkUI f = item as FrameLinkUI;
                        f.Draw(g);
                    }
                    break;

                case eTreeRootType.Animation:
                    foreach (EntityUI item in selectedItems)
                    {
                        AnimationUI a = item as AnimationUI;
                        a.Draw(g);
                    }
                    break;

                case eTreeRootType.Images:
                case eTreeRootType.Image:
                    SpriteImageUI simg = (selectedItem as SpriteImageUI) ?? SpriteImages.GetImage(SelectedImageIndex); // the Images root shows the current image
                    if (SelectedImageIndex >= 0)
					{
                        simg.Draw(g);
					}
                    // Modules are matched against the index of the image being drawn, not
                    // SelectedImageIndex.
                    foreach (ModuleUI m in Modules.Items)
                    {
                        if (m.ImageId == simg.Index)
                        {
                            m.Draw(g);
                        }
                    }
                    break;

                default:
                    break;
            }
            
            
			// Removes the scale and translation in reverse order.
			RevertTransforms(ref g, eTransforms.All);
        }

        public FileInfo File { get { return Entity.m_FileInfo; } }
        /// <summary>
        /// Saves the model as XML.
        /// </summary>
        public void SaveToFile(string fileName)
        {
            Entity.SaveToXml(fileName);
        }
        /// <summary>
        /// Loads the model with loading raised. On failure it lowers the flag and returns false; on
        /// success Init rebuilds the UI and the icon maker starts without delay.
        /// </summary>
        public bool LoadFromFile(string filePath)
        {
            loading = true;        
            if (!Entity.LoadFromFile(filePath))
            {
                loading = false;
                return false;
            }
            // The UI is rebuilt from the loaded model with loading still raised, so no undo
            // entries are recorded.
            Init();
			iconMaker.DelayStartThread = false;
			iconMaker.Start();
            loading = false;
            return true;
        }

        /// <summary>
        /// Replaces the model and rebuilds the UI, with loading raised so nothing is recorded.
        /// </summary>
        public void SetSprite(Sprite spr)
        {
            loading = true;
            Entity = spr;            
            Init();
            loading = false;
        }

		/// <summary>
		/// Progress of icon creation, taken from the icon maker.
		/// </summary>
		public int GetLoadingProgress()
		{
			return iconMaker.Progress;
		}

		/// <summary>
		/// Ignores the transform flags and always translates, then scales.
		/// </summary>
		public override void ApplyTransforms(ref Matrix2D m, eTransforms transform)
		{
			m.Translate(ox, oy);
			m.Scale(Zoom, Zoom);
		}

		/// <summary>
		/// Undoes ApplyTransforms in reverse order, with inverse values.
		/// </summary>
		public override void RevertTransforms(ref Matrix2D m, eTransforms transform)
		{
			m.Scale(1f / Zoom, 1f / Zoom);
			m.Translate(-ox, -oy);
		}

		/// <summary>
		/// Applies only the parts named in transform. With the default prepend order, a model point
		/// p ends up at p × Zoom + (ox, oy).
		/// </summary>
		public override void ApplyTransforms(ref Graphics g, eTransforms transform)
		{
			if ((transform & eTransforms.Translate) != 0)
			{
				g.TranslateTransform(ox, oy);
			}
			if ((transform & eTransforms.Scale) != 0)
			{
				g.ScaleTransform(Zoom, Zoom);
			}
		}

		/// <summary>
		/// Scale is removed before translation so each step cancels its counterpart from
		/// ApplyTransforms.
		/// </summary>
		public override void RevertTransforms(ref Graphics g, eTransforms transform)
		{
			if ((transform & eTransforms.Scale) != 0)
			{
				g.ScaleTransform(1f / Zoom, 1f / Zoom);
			}
			if ((transform & eTransforms.Translate) != 0)
			{
				g.TranslateTransform(-ox, -oy);
			}
		}

		/// <summary>
		/// Undo entry for an inserted entity. It keeps the entity and its index, removes the entity
		/// on Undo and re-inserts it on Redo.
		/// </summary>
		public class UREntryAddEntity : UREntry
		{
			public EntityUI entity;
			public int pos;
			/// <summary>
			/// In this case there is no need to save previous values.
			/// Instead we have implicit undo operations which will undo
			/// all operations happened before redo was called.
			/// </summary>
			/// <param name="obj"></param>
			public override void SetObject(object obj)
			{
				base.SetObject(obj);
				entity = obj as EntityUI;
			}

			public override int GetHashCode()
			{
				return entity.GetHashCode();
			}

			public override void Undo()
			{
				// loading is raised so the removal is not recorded again and AfterDeleteEntity
				// does not cascade.
				entity.SpriteUI.loading = true;
				entity.SpriteUI.RemoveItem(entity);
				entity.SpriteUI.loading = false;
			}

			/// <summary>
			/// Re-inserts the model object and its UI wrapper at pos into the group or owner found
			/// through entity.Parent, so Parent must still point there. Types without a case only
			/// toggle loading.
			/// </summary>
			public override void Redo()
			{				
				eTreeRootType type = entity.EntityType;
				entity.SpriteUI.loading = true;
				switch (type)
				{
					case eTreeRootType.Module:
						// Each case inserts into the model list first and then into the UI list,
						// at the same pos.
						ModulesUI mods = entity.Parent as ModulesUI;
						mods.Entity.Items.Insert(pos, (entity as ModuleUI).Entity);
						mods.AddModule(entity as ModuleUI, pos);
						break;
					case eTreeRootType.ModuleLink:
						FrameUI fr = entity.Parent as FrameUI;
						fr.Entity.Items.Insert(pos, (entity as ModuleLinkUI).Entity);
						fr.AddModuleLink(entity as ModuleLinkUI, pos);
						break;
					case eTreeRootType.Frame:
						FramesUI frs = entity.Parent as FramesUI;
						frs.Entity.Items.Insert(pos, (entity as FrameUI).Entity);
						frs.AddFrame(entity as FrameUI, pos);
						break;
					case eTreeRootType.FrameLink:
						AnimationUI an = entity.Parent as AnimationUI;
						an.Entity.Items.Insert(pos, (entity as FrameLinkUI).Entity);
						an.AddFrameLink(entity as FrameLinkUI, pos);
						break;
					case eTreeRootType.Animation:
						AnimationsUI anss = entity.Parent as AnimationsUI;
						anss.Entity.Items.Insert(pos, (entity as AnimationUI).Entity);
						anss.AddAnimation(entity as AnimationUI, pos);
						break;
					case eTreeRootType.Image:
						SpriteImagesUI imgs = entity.Parent as SpriteImagesUI;
						imgs.Entity.Items.Insert(pos, (entity as SpriteImageUI).Entity);
						imgs.AddImage(entity as SpriteImageUI, pos);
						break;
				}

				entity.SpriteUI.loading = false;
			}

			public override string ToString()
			{
				return entity.ToString();
			}
		}

		/// <summary>
		/// Delete entry: the add entry with Undo and Redo swapped, so Undo re-inserts at the saved
		/// index and Redo removes again.
		/// </summary>
		public class UREntryDeleteEntity : UREntryAddEntity
		{
			public override void Undo()
			{
				base.Redo();
			}
			public override void Redo()
			{
				base.Undo();
			}
		}

		/// <summary>
		/// Undo entry for a move. Undo and Redo do the same thing: move to pos and store the index
		/// just left, so successive calls alternate between two positions.
		/// </summary>
		public class UREntryMoveEntity : UREntry
		{
			public EntityUI entity;
			public int pos;
			/// <summary>
			/// In this case there is no need to save previous values.
			/// Instead we have implicit undo operations which will undo
			/// all operations happened before redo was called.
			/// </summary>
			/// <param name="obj"></param>
			public override void SetObject(object obj)
			{
				base.SetObject(obj);
				entity = obj as EntityUI;
			}

			public override int GetHashCode()
			{
				return entity.GetHashCode();
			}

			/// <summary>
			/// With the entity at index 2 and pos 5, MoveItem gets 6 and pos becomes 2 for the next
			/// call.
			/// </summary>
			public override void Undo()
			{
				entity.SpriteUI.loading = true;
				int tmp = entity.Index;
				if (entity.Index < pos)
				{
					// A target after the current index is passed one higher, the same rule
					// MoveItems uses.
					entity.MoveItem(pos + 1);
				}
				else
				{
					entity.MoveItem(pos);
				}
				pos = tmp;
				entity.SpriteUI.loading = false;
			}

			public override void Redo()
			{
				entity.SpriteUI.loading = true;
				int tmp = entity.Index;
				if (entity.Index < pos)
				{
					entity.MoveItem(pos + 1);
				}
				else
				{
					entity.MoveItem(pos);
				}
				pos = tmp;
				entity.SpriteUI.loading = false;
			}

			public override string ToString()
			{
				return entity.ToString();
			}
		}
    }
}
