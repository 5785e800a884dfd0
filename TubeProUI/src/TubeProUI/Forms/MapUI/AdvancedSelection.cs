/*
 * Selects tube shapes in a ShapeLayout grid by pattern: the outer boundary, the first and last
 * shape of each row or column, every Nth row and column, a random percentage, or an exact diameter
 * or wall thickness. Every public method adds entities to the viewport's selEntities list through
 * the three-argument addToListExclusive. That helper marks the shape, its entity and its tube as
 * selected, and it skips duplicates and, when asked, plugged tubes. Only the full-percentage path
 * goes through selectAll, which clears the viewport selection and uses AddToSelection instead.
 * None of the other methods clears anything first, so their picks accumulate on the existing list.
 */
using System;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;

namespace TubeProUI.Forms.MapUI
{
    public class AdvancedSelection
    {
        /// <summary>
        /// Interior rows (all but the first and last) contribute at most their first and last
        /// shape, judged by X against the matching end shapes of the neighbouring rows. The first
        /// and last rows are taken whole. Rows must hold at least one entry, since rows[0] and the
        /// last row are read without a count check. With a single row the first and last row are
        /// the same object, and the duplicate check keeps each shape from being added twice.
        /// </summary>
        public void SelectAllOutside(TubeEditorViewport vpt, ShapeLayout sds, bool excludePlg)
        {
            List<ShapeLayout.ShapeRow> rows = sds.Rows;
            var cols = sds.Columns;
            for (int i = 1; i < rows.Count - 1; i++)
            {
                ShapeLayout.ShapeRow nextRow = rows[i + 1];
                ShapeLayout.ShapeRow previousRow = rows[i - 1];
                ShapeLayout.ShapeRow middleRow = rows[i];
                ShapeLayout.Shape previousShape;
                ShapeLayout.Shape nextShape;
                // A row is tested only when it and both neighbours have shapes; otherwise none of
                // its shapes is added here.
                if (nextRow.Shapes.Count > 0 && middleRow.Shapes.Count > 0 && previousRow.Shapes.Count > 0)
                {
                    previousShape = previousRow.Shapes[0];
                    nextShape = nextRow.Shapes[0];
                    ShapeLayout.Shape middleShape = middleRow.Shapes[0];
                    // Taken together the clauses reduce to middle.X <= max(previous.X, next.X).
                    // Example: previous 2, next 5 and middle 4 give 4 <= 5, so the first shape is
                    // selected; a middle of 6 would be skipped.
                    if ((middleShape.X <= previousShape.X && middleShape.X <= nextShape.X) || (middleShape.X <= previousShape.X && middleShape.X >= nextShape.X) || middleShape.X == previousShape.X || middleShape.X == nextShape.X || (middleShape.X > previousShape.X && middleShape.X < nextShape.X))
                    {
                        addToListExclusive(vpt.selEntities, middleShape.Entity, excludePlg);
                    }
                    // The mirrored test for the row ends compares the last shapes, and its clauses
                    // reduce to middle.X >= min(previous.X, next.X). Example: previous 8, next 10
                    // and middle 9 pass because 9 >= 8.
                    previousShape = previousRow.Shapes[previousRow.Shapes.Count - 1];
                    nextShape = nextRow.Shapes[nextRow.Shapes.Count - 1];
                    middleShape = middleRow.Shapes[middleRow.Shapes.Count - 1];
                    if ((middleShape.X >= previousShape.X && middleShape.X >= nextShape.X) || (middleShape.X >= previousShape.X && middleShape.X <= nextShape.X) || middleShape.X == previousShape.X || middleShape.X == nextShape.X || (middleShape.X < previousShape.X && middleShape.X > nextShape.X))
                    {
                        addToListExclusive(vpt.selEntities, middleShape.Entity, excludePlg);
                    }
                }
            }
            ShapeLayout.ShapeRow firstRow = rows[0];
            ShapeLayout.ShapeRow lastRow = rows[rows.Count - 1];
            foreach (ShapeLayout.Shape firstRowShape in firstRow.Shapes)
            {
                addToListExclusive(vpt.selEntities, firstRowShape.Entity, excludePlg);
            }
            foreach (ShapeLayout.Shape lastRowShape in lastRow.Shapes)
            {
                addToListExclusive(vpt.selEntities, lastRowShape.Entity, excludePlg);
            }
        }

        /// <summary>
        /// Takes the first shape of each row and, when the row has two or more shapes, the last one
        /// as well. A one-shape row is added once and empty rows are skipped. Shapes are taken by
        /// list position with no visibility check.
        /// </summary>
        public void SelectRowStartEnd(TubeEditorViewport vpt, ShapeLayout sds, bool excludePlg)
        {
            List<ShapeLayout.ShapeRow> rows = sds.Rows;
            var cols = sds.Columns;

            foreach(ShapeLayout.ShapeRow row in rows)
            {
                if(row.Shapes.Count > 0)
                {
                    addToListExclusive(vpt.selEntities, row.Shapes[0].Entity, excludePlg);
                    if(row.Shapes.Count > 1)
                    {
                        addToListExclusive(vpt.selEntities, row.Shapes[row.Shapes.Count - 1].Entity, excludePlg);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same rule as SelectRowStartEnd to sds.Columns, whose entries are also
        /// ShapeRow objects holding a column's shapes.
        /// </summary>
        public void SelectColumnStartEnd(TubeEditorViewport vpt, ShapeLayout sds, bool excludePlg)
        {
            List<ShapeLayout.ShapeRow> rows = sds.Rows;
            var cols = sds.Columns;

            foreach (ShapeLayout.ShapeRow column in cols)
            {
                if (column.Shapes.Count > 0)
                {
                    addToListExclusive(vpt.selEntities, column.Shapes[0].Entity, excludePlg);
                    if (column.Shapes.Count > 1)
                    {
                        addToListExclusive(vpt.selEntities, column.Shapes[column.Shapes.Count - 1].Entity, excludePlg);
                    }
                }
            }
        }

        /// <summary>
        /// Picks every rowInt-th row and, inside it, every colInt-th shape, both counted from 1.
        /// Example: rowInt 2 and colInt 3 visit row indexes 1, 3, 5 and shape indexes 2, 5, 8.
        /// Nothing is selected unless both increments are at least 1, and selectRows does not
        /// affect the result.
        /// </summary>
        public void SelectInterval(TubeEditorViewport vpt, ShapeLayout sds, int rowInt, int colInt, bool selectRows, bool excludePlg)
        {
            List<ShapeLayout.ShapeRow> rows = sds.Rows;
            var cols = sds.Columns;
            if (rowInt > 0 && colInt > 0)
            {
                for (int i = rowInt - 1; i < rows.Count; i += rowInt)
                {
                    ShapeLayout.ShapeRow row = rows[i];
                    // An empty row is replaced by the next non-empty row, and because i moves
                    // there, stepping continues from that row. Example: with rowInt 2, an empty
                    // row 1 and a filled row 2, selection uses row 2 and then jumps to row 4. If
                    // no later row has shapes, the empty row stays and its inner loop does
                    // nothing.
                    if (row.Shapes.Count == 0)
                    {
                        for(int j = i + 1; j < rows.Count; j ++)
                        {
                            if(rows[j].Shapes.Count > 0)
                            {
                                i = j;
                                row = rows[i];
                                break;
                            }
                        }
                    }
                    for (int j = colInt - 1; j < row.Shapes.Count; j += colInt)
                    {
                        // A hidden shape is replaced by the next visible one in the row, and
                        // stepping resumes from it. If none follows, the hidden shape at j is
                        // still passed on.
                        if (!row.Shapes[j].Visible)
                        {
                            for (int k = j + 1; k < row.Shapes.Count; k++)
                            {
                                if (row.Shapes[k].Visible)
                                {
                                    j = k;
                                    break;
                                }
                            }
                        }
                        if (j <= row.Shapes.Count)
                        {
                            addToListExclusive(vpt.selEntities, row.Shapes[j].Entity, excludePlg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when SelectPercentage is asked for 100 percent. It clears the viewport
        /// selection and adds through vpt.AddToSelection, not selEntities, and the plug check reads
        /// the shape from Entity.EntityData. Any exception stops the loop silently, leaving the
        /// shapes handled so far selected and skipping Invalidate.
        /// </summary>
        private void selectAll(TubeEditorViewport vpt, ShapeLayout sds, bool excludePlugged)
        {
            try
            {
                vpt.ClearSelection(false);
                foreach (ShapeLayout.Shape shape in sds.VisibleShapes)
                {
                    if (excludePlugged)
                    {
                        if (!((ShapeLayout.Shape)shape.Entity.EntityData).IsPlug)
                        {
                            shape.Entity.Selected = true;
                            shape.Selected = true;
                            vpt.AddToSelection(shape.Entity);
                        }
                    }
                    else
                    {
                        shape.Entity.Selected = true;
                        shape.Selected = true;
                        vpt.AddToSelection(shape.Entity);
                    }
                }
                vpt.Invalidate();
            }
            catch
            {
            }
        }

        public void SelectPercentage(TubeEditorViewport vpt, ShapeLayout sds, double percentage, bool excludePlg)
        {
            bool useDistribution = true;
            int totalTubes = 0;
            int maxTubesNeeded = 0;
            int tubeCount = 0;
            int randomIndex = 0;
            int numShapesInRow = 0;
            int numShapesInCol = 0;
            List<ShapeLayout.ShapeRow> rows = sds.Rows;
            var cols = sds.Columns;
            List<ShapeLayout.Shape> selectableShapes = sds.VisibleShapes;
 
            useDistribution = true;
            totalTubes = selectableShapes.Count;
            // Convert.ToInt32 rounds halves to the even number. Example: 37 visible tubes at 50
            // percent give 18.5 and a target of 18, and at 30 percent 11.1 gives 11.
            percentage = Math.Min(percentage, 100);
            maxTubesNeeded = Convert.ToInt32(totalTubes * (percentage / 100));
            int maxLimitTries = 1;
            // Only exactly 100 (including anything above it, after the cap) takes the selectAll
            // path, which replaces the current selection; every lower value adds to it.
            if (percentage == 100)
            {
                selectAll(vpt, sds, excludePlg);
                return;
            }
            // With no rows, this integer division throws DivideByZeroException.
            numShapesInRow = totalTubes / rows.Count;
            numShapesInCol = maxTubesNeeded / rows.Count;
            Random rndOne = new Random();
            if (tubeCount < maxTubesNeeded)
            {
                if (useDistribution)
                {
                    maxLimitTries = 0;
                    // Each pass picks a random row from all rows and then a random shape in it, so
                    // shapes in short rows are picked more often. tubeCount is the whole
                    // selEntities count, so entries already in the list count toward the target.
                    // Duplicates and excluded plugged tubes do not grow the list, so the loop also
                    // stops after totalTubes * 100 tries (for example 4000 for 40 tubes) when the
                    // target cannot be reached.
                    while (tubeCount < maxTubesNeeded)
                    {
                        randomIndex = rndOne.Next(0, rows.Count);
                        ShapeLayout.ShapeRow row = rows[randomIndex];
                        if (row.Shapes.Count > 0)
                        {
                            randomIndex = rndOne.Next(0, row.Shapes.Count);
                            addToListExclusive(vpt.selEntities, row.Shapes[randomIndex].Entity, excludePlg);
                            tubeCount = vpt.selEntities.Count;
                            if (tubeCount >= maxTubesNeeded)
                            {
                                break;
                            }
                        }
                        maxLimitTries++;
                        if (maxLimitTries > (totalTubes * 100) || tubeCount >= maxTubesNeeded)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Skips an entity already in the list by reference; otherwise it marks the shape and
        /// entity selected and appends shape.Entity. Returns true only when something was added,
        /// and a failed EntityData cast or any other exception returns false.
        /// </summary>
        private bool addToListExclusive(List<Entity> list, Entity ent)
        {
            try
            {
                ShapeLayout.Shape shape = (ShapeLayout.Shape)ent.EntityData;
                if (!list.Contains(ent))
                {
                    shape.Selected = true;
                    ent.Selected = true;
                    list.Add(shape.Entity);
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Two entities count as the same tube when their shapes share RowIndex, RowTubeIndex and
        /// SectionName, so a different Entity object for a listed tube is refused. List entries
        /// whose EntityData is not a Shape are ignored by this check, which scans the whole list on
        /// every call. When excludePlugged is set, plugged shapes return false and stay unmarked.
        /// On success the shape, its entity and shape.Tube are all flagged selected, and any
        /// exception returns false.
        /// </summary>
        private bool addToListExclusive(List<Entity> list, Entity ent, bool excludePlugged)
        {
            try
            {
                ShapeLayout.Shape shape = (ShapeLayout.Shape)ent.EntityData;
                bool exists = false;
                foreach (Entity bse in list)
                {
                    if (bse.EntityData is ShapeLayout.Shape)
                    {
                        ShapeLayout.Shape shp2 = (ShapeLayout.Shape)bse.EntityData;
                        if (shp2.RowIndex == shape.RowIndex && shp2.RowTubeIndex == shape.RowTubeIndex && shp2.SectionName == shape.SectionName)
                        {
                            exists = true;
                            break;
                        }
                    }
                }
                if (!exists)
                {
                    if (excludePlugged)
                    {
                        if (!shape.IsPlug)
                        {
                            shape.Selected = true;
                            ent.Selected = true;
                            shape.Tube.Selected = true;
                            list.Add(ent);
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        shape.Selected = true;
                        ent.Selected = true;
                        shape.Tube.Selected = true;
                        list.Add(ent);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds every visible shape whose TubeDiameter equals od by exact double comparison. An
        /// exception ends the loop silently, keeping the matches added so far.
        /// </summary>
        internal void SelectOD(TubeEditorViewport vpt, ShapeLayout shapeLayout, double od, bool excludePlg)
        {
            try
            {
                foreach (ShapeLayout.Shape shape in shapeLayout.Shapes)
                {
                    if (shape.Visible)
                    {
                        if (shape.TubeDiameter == od)
                        {
                            addToListExclusive(vpt.selEntities, shape.Entity, excludePlg);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Works like SelectOD, but matches Thickness exactly against thk.
        /// </summary>
        internal void SelectThickness(TubeEditorViewport vpt, ShapeLayout shapeLayout, double thk, bool excludePlg)
        {
            try
            {
                foreach (ShapeLayout.Shape shape in shapeLayout.Shapes)
                {
                    if (shape.Visible)
                    {
                        if (shape.Thickness == thk)
                        {
                            addToListExclusive(vpt.selEntities, shape.Entity, excludePlg);
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
