/*
 * Packs the modules of one image into a texture no larger than the given maximum size. A clone of
 * the Modules is taken, the matching modules are sorted, and each one is placed in turn at a spot
 * around a module already placed, then slid up and left as far as it fits. Placed rectangles are
 * filed in a grid of 128-pixel cells, so overlap tests only scan nearby cells. Solve runs the
 * placement three times, sorted by area, by width and by height, and keeps the smallest complete
 * result. Init must reset the state before each run, and GetSolution writes rectangles back only
 * when every module was placed.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using GameWizard.Debug;
using GameWizard.SpriteUI;
using GameWizard.SpriteModel;

namespace GameWizard.SpriteUI.Optimizer
{
    /// <summary>
    /// Class used to optimize the positions of the modules inside the same layer.
    /// </summary>
    public class ModulesOptimizer 
    {
        // smallest texture size is 128x128 for now
        // if the tex sizes ever change, this step size should change as well.
        private const int STEP_SIZE = 128;
        /// <summary>
        /// Clone taken in the constructor; GetSolution writes placements into its items, and Solve
        /// may replace it with a clone of the best run.
        /// </summary>
        private Modules modules;
        /// <summary>
        /// Texture bounds; the 256 defaults are replaced in the constructor.
        /// </summary>
        private int MaxWidth = 256;
        private int MaxHeight = 256;
        /// <summary>
        /// Sums of the widths and heights of the modules not yet placed. Comparing them decides
        /// whether candidates that grow the texture down or across are preferred, and whether a
        /// module slides left or up first.
        /// </summary>
        private int totalWidth, totalHeight;

        private List<System.Int32> maxWidthList = new List<System.Int32>();
        private List<System.Int32> maxHeightList = new List<System.Int32>();

        /// <summary>
        /// Modules placed in the current run; when it equals tmp_module.Count, the run is complete.
        /// </summary>
        private int modules_solved;
        private int totalSurface;
        // extremes.
        private  int[,] positionsX = new int[,]{{0, 1, 1}, {0, 1, 1}, {-1, 1, 0}, {0, 1, 1}, {0, 0, 0},  {-1, 0, -1}, {-1,0 ,-1}, {-1, 1, 0}, {0, 1, 1}, {-1, 0, -1}, {-1, 0 , -1}, {0, 0, 0}};
        private  int[,] positionsY = new int[,]{{-1, 0, -1}, {-1, 1, 0}, {0, 1, 1}, {0, 1, 1}, {0, 1, 1 },   {0, 1, 1},  {-1, 1, 0}, {-1, 0 , -1}, {0, 0, 0}, {-1, 0, -1}, {0 ,0 , 0}, {-1, 0, -1}};

        /// <summary>
        /// Rectangles of tmp_module in the same order, first moved to the origin and later to their
        /// placed positions.
        /// </summary>
        private List<Rectangle> modules_rect = new List<Rectangle>();
        /// <summary>
        /// Modules of the target image, sorted by the current comparison.
        /// </summary>
        private List<Module> tmp_module = new List<Module>();
        /// <summary>
        /// Extent of the packing so far: the largest right and bottom edges among the placed
        /// rectangles.
        /// </summary>
        private Size imageSize = new Size(0, 0);
        private int ImageId = -1;
        private int m_iSpacing;
        /// <summary>
        /// Grid cells per row, used to turn cell (i, j) into the index i + j * stride.
        /// </summary>
        private int stride;
        /// <summary>
        /// One list per 128-pixel grid cell, holding every placed rectangle that touches that cell;
        /// a rectangle that spans several cells appears in each of them.
        /// </summary>
        private List<List<Rectangle>> rectangleList = new List<List<Rectangle>>();
        private List<Rectangle> rectangles = new List<Rectangle>();
        /// <summary>
        /// Marks which sides of the current extent a candidate grows; the tests only check EXTEND_X
        /// and EXTEND_Y with &amp;.
        /// </summary>
        private enum ExtendDirection {
            NONE = 1,
            EXTEND_X = 2,
            EXTEND_Y = 4
        };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mod">A module of an Image.</param>
        /// <param name="maxWidth">The max width.</param>
        /// <param name="maxHeight">The max height.</param>
        /// <param name="imageId">The image id associated to this modules</param>
        /// <param name="spacing">The minimum spacing of the modules.</param>
        public ModulesOptimizer(Modules mod, int maxWidth, int maxHeight, int imageId, int spacing) {
            // create a copy of the modules
            modules = mod.Clone();
            MaxWidth = maxWidth;
            MaxHeight = maxHeight;
            ImageId = imageId;
            this.m_iSpacing = spacing;
            // Builds one empty cell list per 128x128 tile, row by row, rounding the maximum size
            // up; for example, 300x256 gives 3 columns by 2 rows, which is 6 cells.
            for (int j = 0; j < maxHeight; j = j + STEP_SIZE) {
                for (int i = 0; i < maxWidth; i = i + STEP_SIZE) {
                    rectangles.Add(new Rectangle(i, j, STEP_SIZE, STEP_SIZE));
                    rectangleList.Add(new List<Rectangle>());
                }
            }
            // if the texture has a multiple of 128 pixels, everything goes fine
            // otherwise we may get a texture with MaxWidth = 256, but stride = 1
            // (because MaxWidth / STEP_SIZE == 1). So for textures with sizes lower
            // than full texture, we get an index out of bounds error.
            stride = MaxWidth / STEP_SIZE;
            // Rounding up here matches the loop above, so a width of 300 gives stride 3, the same
            // as the number of columns created.
            if (MaxWidth % STEP_SIZE != 0) {
                stride++;
            }
        }

        /// <summary>
        /// Sorts the rectangle by the surface.
        /// </summary>
        /// <param name="m1">Module 1</param>
        /// <param name="m2">Module 2</param>
        /// <returns></returns>
        private int CompareRectBySurface(Module m1, Module m2) {
            // Larger area sorts first, so the biggest modules are placed while the texture is
            // still empty.
            int m1_surface  = m1.m_Region.Width * m1.m_Region.Height;
            int m2_surface  = m2.m_Region.Width * m2.m_Region.Height;
            if (m1_surface > m2_surface) {
                return -1;
            } else if (m1_surface < m2_surface) {
                return 1;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Sorts the rectangle by width.
        /// </summary>
        /// <param name="m1">Module 1</param>
        /// <param name="m2">Module 2</param>
        /// <returns></returns>
        private int CompareRectByWidth(Module m1, Module m2) {
            // Descending by width; List.Sort is unstable, so modules of equal width keep no
            // defined order.
            int m1_width = m1.m_Region.Width;
            int m2_width = m2.m_Region.Width;
            if (m1_width > m2_width) {
                return -1;
            } else if (m1_width < m2_width) {
                return 1;
            } else {
                return 0;
            }
        }
        /// <summary>
        /// Sorts the rectangle by height.
        /// </summary>
        /// <param name="m1">Module 1</param>
        /// <param name="m2">Module 2</param>
        /// <returns></returns>
        private int CompareRectByHeight(Module m1, Module m2) {
            int m1_height = m1.m_Region.Height;
            int m2_height = m2.m_Region.Height;
            if (m1_height > m2_height) {
                return -1;
            } else if (m1_height < m2_height) {
                return 1;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Resets all per-run state and gathers the modules of ImageId, so each ordering in Solve
        /// starts fresh; the grid cells are emptied but not rebuilt.
        /// </summary>
        public void Init(Comparison<Module> comp) {
            totalWidth = 0;
            totalHeight = 0;
            maxWidthList.Clear();
            maxHeightList.Clear();
            totalSurface = 0;
            tmp_module.Clear();
            modules_rect.Clear();
            modules_solved = 0;
            imageSize = new Size(0,0);
            for (int i = 0; i < modules.Count; i++) {
                if (modules.Items[i].m_nImageId == this.ImageId) {
                    tmp_module.Add(modules.Items[i]);
                    totalWidth += modules.Items[i].m_Region.Width;
                    totalHeight += modules.Items[i].m_Region.Height;
                    maxWidthList.Add(modules.Items[i].m_Region.Width);
                    maxHeightList.Add(modules.Items[i].m_Region.Height);
                    totalSurface  += modules.Items[i].m_Region.Width * modules.Items[i].m_Region.Height;
                }
            }
            // Sorting comes before the rectangles are copied, so modules_rect[i] belongs to
            // tmp_module[i].
            tmp_module.Sort(comp);
            for (int i = 0; i < tmp_module.Count; i++) {
                Rectangle m = tmp_module[i].m_Region;
                // Every rectangle starts at the origin; only its size matters until it is placed.
                m.Location = new Point(0, 0);
                modules_rect.Add(m);
            }
            maxWidthList.Sort();
            maxHeightList.Sort();
            for (int j = 0; j < rectangleList.Count; j++) {
                rectangleList[j].Clear();
            }
        }

        /// <summary>
        /// Grows the spot by the spacing on every side, except at x = 0 or y = 0, where no leading
        /// gap is kept. It then checks the bounds and every placed rectangle in the cells the grown
        /// rectangle covers. For example, spacing 2 and spot (0, 5) of size 10x10 give the test
        /// rectangle (0, 3) of size 12x14.
        /// </summary>
        private bool ValidSolution(int x, int y, int width, int height) {
            // this respects the spacing.
            Rectangle rect = new Rectangle(x - m_iSpacing, y - m_iSpacing, width + 2 * m_iSpacing, height + 2 * m_iSpacing);
            // A spot nearer the edge than the spacing keeps only the gap on its far side; for
            // example, x = 1 with spacing 2 tests from 1 to 1 + width + 2.
            if (x < m_iSpacing) {
                rect.X += m_iSpacing;
                rect.Width -= m_iSpacing;
            }
            if (y < m_iSpacing) {
                rect.Y += m_iSpacing;
                rect.Height -= m_iSpacing;
            }
            // At exactly 0 the rectangle starts at the edge and keeps only the trailing gap.
            if (x == 0) {
                rect.X = 0;
                rect.Width = width + m_iSpacing;
            }
            if (y == 0) {
                rect.Y = 0;
                rect.Height = height + m_iSpacing;
            }
            if (rect.Left < 0) {
                return false;
            }
            // The right and bottom edges may reach the maximum plus the spacing, since the
            // trailing gap may fall outside the texture; for example, with max 256 and spacing 2,
            // a 10-wide module at x = 246 pads to 258 and passes.
            if (rect.Right > MaxWidth + m_iSpacing) {
                return false;
            }
            if (rect.Top < 0) {
                return false;
            }
            if (rect.Bottom > MaxHeight + m_iSpacing) {
                return false;
            }
            // now lets test only the modules which are required.
            int left = rect.X / STEP_SIZE;
            int top = rect.Y / STEP_SIZE;
            int right = rect.Right / STEP_SIZE;
            if (rect.Right % STEP_SIZE != 0)
                right++;
            int bottom = rect.Bottom / STEP_SIZE;
            if (rect.Bottom % STEP_SIZE != 0)
                bottom++;
            for (int i = left; i < right; i++) {
                for (int j = top; j < bottom; j++) {
                    int pos =  i + j * stride;
                    // Indexes beyond the grid are skipped instead of read.
                    if (pos < rectangleList.Count) {
                        for (int k = 0; k < rectangleList[pos].Count; k++) {
                            Rectangle rq = rectangleList[pos][k];
                            // Stored rectangles are unpadded, so the padded test rectangle alone
                            // supplies the gap between two modules.
                            if (rq.IntersectsWith(rect)) {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Steps up one pixel at a time while the spot stays valid, then backs down to the last
        /// valid row, and returns whether the rectangle moved. The module is not in the grid yet,
        /// so it cannot block itself. For example, from Y = 10 with free space up to Y = 4, rows 9
        /// to 4 pass, row 3 fails, and Y ends at 4.
        /// </summary>
        public bool TryMoveUp(int pos) {
            // position
            int rectPosX = modules_rect[pos].X;
            int rectPosY = modules_rect[pos].Y;
            // solution found.
            bool solFound = false;
            rectPosY--;
            while (ValidSolution(rectPosX, rectPosY, modules_rect[pos].Width, modules_rect[pos].Height)) {
                rectPosY--;
                solFound = true;
            }
            rectPosY++;
            Rectangle tmp = modules_rect[pos];
            tmp.Y = rectPosY;
            modules_rect[pos] = tmp;
            return solFound;
        }

        /// <summary>
        /// Same stepping as TryMoveUp, along X.
        /// </summary>
        public bool TryMoveLeft(int pos) {
            int rectPosX = modules_rect[pos].X;
            int rectPosY = modules_rect[pos].Y;
            // solution found.
            bool solFound = false;

            rectPosX--;
            while (ValidSolution(rectPosX, rectPosY, modules_rect[pos].Width, modules_rect[pos].Height)) {
                rectPosX--;
                solFound = true;
            }
            rectPosX++;
            Rectangle tmp = modules_rect[pos];
            tmp.X = rectPosX;
            modules_rect[pos] = tmp;
            return solFound;
        }

        /// <summary>
        /// Places module pos by trying the 12 candidate spots around each module already placed,
        /// keeping the best valid one, then sliding it and recording it in the grid and the extent.
        /// It returns false when no candidate is valid, which ends the run.
        /// </summary>
        private bool SolveModule(int pos) {
            Point bestSolution = new Point(-1,-1);
            int bestSol = int.MaxValue;
            ExtendDirection extensionDirection = ExtendDirection.NONE;
            int[,] tmpPosX = positionsX;
            int[,] tmpPosY = positionsY;
            for (int i = 0; i < pos; i++) {
                for (int j = 0; j < 12; j++) {
                    Point m = new Point();
                    // For example, coefficients (0, 1, 1) with a placed X of 0, a placed width of
                    // 40 and spacing 2 give X = 42, just right of the placed module with a gap.
                    m.X = modules_rect[i].X + tmpPosX[j,0] * modules_rect[pos].Width + tmpPosX[j,1] * modules_rect[i].Width + m_iSpacing * tmpPosX[j, 2];
                    m.Y = modules_rect[i].Y + tmpPosY[j,0] * modules_rect[pos].Height + tmpPosY[j,1] * modules_rect[i].Height + m_iSpacing * tmpPosY[j, 2];
                    // A candidate that lands exactly at the spacing is pulled to 0, because
                    // ValidSolution keeps no gap at the texture edge.
                    if (m.X == m_iSpacing)
                        m.X -= m_iSpacing;
                    if (m.Y == m_iSpacing)
                        m.Y -= m_iSpacing;
                    if (ValidSolution(m.X, m.Y, modules_rect[pos].Width, modules_rect[pos].Height)) {
                        int newImageWidth = Math.Max(imageSize.Width, m.X + modules_rect[pos].Width);
                        int newImageHeight = Math.Max(imageSize.Height, m.Y + modules_rect[pos].Height);
                        // A spot that leaves the extent's area unchanged is taken at once,
                        // replacing any earlier pick.
                        if (newImageWidth * newImageHeight == imageSize.Width * imageSize.Height) {
                            extensionDirection = ExtendDirection.NONE;
                            bestSolution = m;
                            bestSol = newImageWidth * newImageHeight;
                            if (newImageWidth > imageSize.Width) {
                                extensionDirection |= ExtendDirection.EXTEND_X;
                            }
                            if (newImageHeight > imageSize.Height) {
                                extensionDirection |= ExtendDirection.EXTEND_Y;
                            }
                        } else {
                            ExtendDirection tmpExtDirection = ExtendDirection.NONE;
                            if (newImageWidth > imageSize.Width) {
                                tmpExtDirection |= ExtendDirection.EXTEND_X;
                            }
                            if (newImageHeight > imageSize.Height) {
                                tmpExtDirection |= ExtendDirection.EXTEND_Y;
                            }
                            // Otherwise, with more width than height left to place, a spot
                            // competes only if it grows the extent downward or the height already
                            // exceeds 80% of the maximum, and the smallest resulting area wins;
                            // the else branch does the same for width.
                            if (totalWidth > totalHeight) {
                                if (((tmpExtDirection & ExtendDirection.EXTEND_Y) != 0 || imageSize.Height > MaxHeight * 0.8f) && bestSol > newImageWidth * newImageHeight) {
                                    bestSolution = m;
                                    bestSol = newImageWidth * newImageHeight;
                                    extensionDirection = tmpExtDirection;
                                }
                            } else {
                                if (((tmpExtDirection & ExtendDirection.EXTEND_X) != 0 || imageSize.Width > MaxWidth * 0.8f) && bestSol > newImageWidth * newImageHeight) {
                                    bestSolution = m;
                                    bestSol = newImageWidth * newImageHeight;
                                    extensionDirection = tmpExtDirection;
                                }
                            }
                        }
                    }
                }
            }
            // The first module has no placed neighbours and starts at the origin.
            if (pos == 0) {
                bestSolution = new Point(0,0);
            }
            if (bestSolution.Equals(new Point(-1, -1))) {                
                return false;
            }
            modules_rect[pos] = new Rectangle(bestSolution.X, bestSolution.Y, modules_rect[pos].Width, modules_rect[pos].Height);
            // Slides first along the axis that suits the growth preference, then alternates up and
            // left until one of them can no longer move.
            if (totalWidth > totalHeight) {
                TryMoveLeft(pos);
                for (bool tryMove = TryMoveUp(pos); tryMove; tryMove = TryMoveUp(pos)) {
                    tryMove = TryMoveLeft(pos);
                    if (!tryMove) {
                        break;
                    }
                }
            } else {
                TryMoveUp(pos);
                for (bool tryMove = TryMoveLeft(pos); tryMove; tryMove = TryMoveLeft(pos)) {
                    tryMove = TryMoveUp(pos);
                    if (!tryMove) {
                        break;
                    }
                }
            }
            modules_solved++;
            // Takes the placed module out of the remaining totals, which can flip the growth
            // preference for the next module.
            totalWidth = totalWidth - modules_rect[pos].Width;
            totalHeight = totalHeight - modules_rect[pos].Height;
            maxWidthList.Remove(modules_rect[pos].Width);
            maxHeightList.Remove(modules_rect[pos].Height);
            // Grows the extent and files the rectangle in the grid, so later candidates are scored
            // against it and blocked by it.
            int newWidth = Math.Max(imageSize.Width, modules_rect[pos].X + modules_rect[pos].Width);
            int newHeight = Math.Max(imageSize.Height, modules_rect[pos].Y + modules_rect[pos].Height);
            imageSize.Width = newWidth;
            imageSize.Height = newHeight;
            AddNewRectangle(modules_rect[pos]);
            // we found a solution
            return true;
        }

        /// <summary>
        /// Files the rectangle in every grid cell it touches, using the same outward-rounded range
        /// as ValidSolution; for example, X = 100 with width 60 spans cells 0 and 1 across.
        /// </summary>
        private void AddNewRectangle(Rectangle rect) {
            int left = rect.X / STEP_SIZE;
            int top = rect.Y / STEP_SIZE;
            int right = rect.Right / STEP_SIZE;
            if (rect.Right % STEP_SIZE != 0)
                right++;
            int bottom = rect.Bottom / STEP_SIZE;
            if (rect.Bottom % STEP_SIZE != 0)
                bottom++;
            // put in all used rectangles, including a simple cache.
            for (int i = left; i < right; i++) {
                for (int j = top; j < bottom; j++) {
                    int pos = (i + j * stride);
                    rectangleList[pos].Add(rect);
                }
            }
        }

        /// <summary>
        /// Solves the placement of all modules inside a texture.
        /// </summary>
        public void Solve() {

            // Start time, in 100-nanosecond ticks, for the duration logged at the end.
            long total = System.DateTime.Now.Ticks;
            Modules newModule = null;
            // Starting bound for the best area; a run is kept only if its extent area is below
            // 4095 squared and below every earlier kept run.
            Size bestSize = new Size(4095,4095);
            Init(new Comparison<Module>(this.CompareRectBySurface));
            for (int i = 0; i < tmp_module.Count; i++) {
                // A module with no valid spot ends this run early; ExistSolution then reports
                // false and the run is not kept.
                if (!SolveModule(i)) {
                    break;
                }
            }
            if (ExistSolution() && (imageSize.Width * imageSize.Height < bestSize.Width * bestSize.Height)) {
                // GetSolution copies this run's rectangles into the modules, and the clone holds
                // them before the next run's Init overwrites the state.
                newModule = GetSolution().Clone();
                bestSize = imageSize;
            }
            Init(new Comparison<Module>(this.CompareRectByWidth));
            for (int i = 0; i < tmp_module.Count; i++) {
                if (!SolveModule(i)) {
                    break;
                }
            }
            if (ExistSolution() && (imageSize.Width * imageSize.Height < bestSize.Width * bestSize.Height)) {
                newModule = GetSolution().Clone();
                bestSize = imageSize;
            }
            Init(new Comparison<Module>(this.CompareRectByHeight));
            for (int i = 0; i < tmp_module.Count; i++) {
                if (!SolveModule(i)) {
                    break;
                }
            }
            if (ExistSolution() && (imageSize.Width * imageSize.Height < bestSize.Width * bestSize.Height)) {
                newModule = GetSolution().Clone();
                bestSize = imageSize;
            }
            // found at least one solution. Apply best.
            if (newModule != null) {
                // The best run's clone becomes the current modules, and modules_solved is set so
                // that ExistSolution reports success.
                modules = newModule;
                modules_solved = modules_rect.Count; 
            }
            long total2 = System.DateTime.Now.Ticks;
            DebugTrace.Log("duration: " + (total2 - total));
        }

        /// <summary>
        /// Determines whether a positioning works for one module.
        /// </summary>
        public bool ExistSolution() 
        {
            // True only if the last run placed every module of the image.
            return modules_solved == tmp_module.Count;
        }

        /// <summary>
        /// Gets the modules' solution
        /// </summary>
        /// <returns></returns>
        public Modules GetSolution() {
            // Writes each rectangle back to its module through the shared index, then returns the
            // whole modules object, including modules of other images.
            if (ExistSolution()) {
                for (int i = 0; i < tmp_module.Count; i++) {
                    tmp_module[i].m_Region = modules_rect[i];
                }
                return modules;
            }
            return null;
        }
    }
}
