using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GameWizard.Debug;

namespace GameWizard.SpriteUI
{
    /// <summary>
    /// Builds the tree icons of a loaded sprite on a background thread, behind the "Loading..." bar.
    /// </summary>
    public class IconMaker
    {
        private Thread m_Thread;
        private volatile bool m_bStop;
        private volatile int m_nProgress = 100;

        /// <summary>
        /// The sprite whose icons are built (set by SpriteUI).
        /// </summary>
        public SpriteUI Sprite;

        /// <summary>
        /// True to let the window show before the work starts.
        /// </summary>
        public bool DelayStartThread = true;

        /// <summary>
        /// 0..100; 100 when nothing is being built.
        /// </summary>
        public int Progress
        {
            get { return m_nProgress; }
        }

        public void Start()
        {
            Stop();
            if (Sprite == null)
            {
                return;
            }

            // images, modules, frames with their module links, animations with their frame links
            List<EntityUI> entities = new List<EntityUI>();
            Collect(Sprite.SpriteImages, entities);
            Collect(Sprite.Modules, entities);
            Collect(Sprite.Frames, entities);
            Collect(Sprite.Animations, entities);

            m_bStop = false;
            m_nProgress = 0;
            bool delay = DelayStartThread;
            m_Thread = new Thread(delegate() { Run(entities, delay); });
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        public void Stop()
        {
            if (m_Thread == null)
            {
                return;
            }
            m_bStop = true;
            m_Thread.Join(2000);
            m_Thread = null;
            m_nProgress = 100;
        }

        private static void Collect(EntityUI parent, List<EntityUI> entities)
        {
            foreach (EntityUI ent in parent.Items)
            {
                entities.Add(ent);
                Collect(ent, entities);
            }
        }

        private void Run(List<EntityUI> entities, bool delay)
        {
            try
            {
                if (delay)
                {
                    Thread.Sleep(500);
                }
                // the icons share static pens and graphics with the painting of the window:
                // once the window exists, each one is built on its thread, between its messages
                Control ui = Sprite.csParent;
                for (int i = 0; i < entities.Count && !m_bStop; ++i)
                {
                    EntityUI ent = entities[i];
                    if (ui != null && ui.IsHandleCreated)
                    {
                        IAsyncResult res = ui.BeginInvoke(new MethodInvoker(delegate { MakeIcon(ent); }));
                        while (!res.AsyncWaitHandle.WaitOne(50))
                        {
                            if (m_bStop)
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        MakeIcon(ent);
                    }
                    m_nProgress = i * 100 / entities.Count;
                }
                if (!m_bStop && ui != null && ui.IsHandleCreated && Sprite.treeView != null)
                {
                    ui.BeginInvoke(new MethodInvoker(Sprite.treeView.Refresh));
                }
            }
            catch (Exception e)
            {
                DebugTrace.Log(e);
            }
            finally
            {
                m_nProgress = 100;
            }
        }

        private static void MakeIcon(EntityUI ent)
        {
            try
            {
                // reading the icon builds it when it is dirty
                Image icon = ent.Icon;
            }
            catch (Exception e)
            {
                DebugTrace.Log(e);
            }
        }
    }
}
