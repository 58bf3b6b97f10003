/*
 * Parses a string of moves into a list of directions and steps an object along it, bouncing back
 * and forth on open paths and looping on closed ones. The constructor records each direction, the
 * first real move and whether the moves cancel out; computePath advances an index, fix folds it
 * back into range, and the chosen direction is written to the level object. swapDirection and sync
 * change the walk from outside, and toCompute paces how often a step is taken.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace model
{
    /// <summary>
    /// This class represents a path of a moving level object.
    /// </summary>
    public sealed class LevelObjectPath
    {
        /// <summary>
        /// One entry per character of the source string; S becomes UNDEFINED, a pause that still
        /// takes an index.
        /// </summary>
        private readonly List<EDirection> directions;

        private readonly String path;
        private readonly bool closed;
        private readonly bool active;
        private EDirection firstDirection = EDirection.UNDEFINED;

        private bool still;
        private bool ended;
        /// <summary>
        /// Position in directions; -1 before the first step of an inactive path.
        /// </summary>
        private int index;
        /// <summary>
        /// True while walking from start to end; false means each entry is applied inverted.
        /// </summary>
        private bool forward;
        private int step;

        public LevelObjectPath(String path, bool active)
        {
            if (path == null || path.Length == 0)
            {
                throw new Exception("Invalid path!");
            }
            this.active = active;
            this.still = false;
            // Net displacement with right and down positive: U and L subtract, D and R add.
            int rightCount = 0;
            int downCount = 0;
            directions = new List<EDirection>(path.Length);
            for (int i = 0; i < path.Length; i++)
            {
                String s = path.Substring(i, 1);
                if ("U".Equals(s))
                {
                    downCount--;
                    directions.Add(EDirection.UP);
                    if (firstDirection == EDirection.UNDEFINED)
                    {
                        firstDirection = EDirection.UP;
                    }
                }
                else if ("R".Equals(s))
                {
                    rightCount++;
                    directions.Add(EDirection.RIGHT);
                    if (firstDirection == EDirection.UNDEFINED)
                    {
                        firstDirection = EDirection.RIGHT;
                    }
                }
                else if ("D".Equals(s))
                {
                    downCount++;
                    directions.Add(EDirection.DOWN);
                    if (firstDirection == EDirection.UNDEFINED)
                    {
                        firstDirection = EDirection.DOWN;
                    }
                }
                else if ("L".Equals(s))
                {
                    rightCount--;
                    directions.Add(EDirection.LEFT);
                    if (firstDirection == EDirection.UNDEFINED)
                    {
                        firstDirection = EDirection.LEFT;
                    }
                }
                else if ("S".Equals(s))
                {
                    directions.Add(EDirection.UNDEFINED);
                }
                else
                {
                    throw new Exception("Invalid path!");
                }
            }
            // A path is closed when the moves cancel out, e.g. RDLU gives 0 and 0 and loops, while
            // RR gives 2 and bounces. Letters other than U, R, D, L or S, or an empty or null
            // string, throw.
            this.closed = rightCount == 0 && downCount == 0;
            // An active path starts at 0; an inactive one starts at -1 so its first forced step
            // lands on entry 0.
            this.index = active ? 0 : -1;
            this.forward = true;
            this.path = path;
        }

        public void computePath(LevelObject levelObject, bool force)
        {
            // Read as (!force && !active) || still || ended: a forced call moves an inactive path,
            // but a still or ended path never moves and its object is stopped.
            if (!force && !active || still || ended)
            {
                levelObject.setDirection(EDirection.UNDEFINED);
                return;
            }
            // Trace for active open path RR: index 0 becomes 1, giving RIGHT; 2 is out of range,
            // so fix sets 1 and forward false, giving LEFT; then 0 gives LEFT; then -1 returns to
            // 0 going forward, giving RIGHT.
            index += forward ? 1 : -1;
            fix();
            levelObject.setDirection(forward ? directions[index] : directions[index].getInverse());
        }

        private void fix()
        {
            // Closed paths wrap to the other end without changing the walking direction; open
            // paths turn around at the outermost non-S entry, so leading or trailing pauses are
            // skipped at the turn.
            if (index < 0)
            {
                if (closed)
                {
                    index = directions.Count - 1;
                }
                else
                {
                    index = 0;
                    forward = true;
                    for (int i = 0; i < directions.Count; i++)
                    {
                        if (directions[i] != EDirection.UNDEFINED)
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }
            else if (index >= directions.Count)
            {
                if (closed)
                {
                    index = 0;
                }
                else
                {
                    index = directions.Count - 1;
                    forward = false;
                    for (int i = directions.Count - 1; i >= 0; i--)
                    {
                        if (directions[i] != EDirection.UNDEFINED)
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }
        }

        public EDirection getCurrentDirection()
        {
            if (ended)
            {
                return EDirection.UNDEFINED;
            }
            // Only an active path that is neither still nor ended reports a direction; such a path
            // started at index 0.
            if (active && !still)
            {
                return forward ? directions[index] : directions[index].getInverse();
            }
            return EDirection.UNDEFINED;
        }

        public List<EDirection> getDirections()
        {
            return directions;
        }

        public void sync(LevelObjectPath copy)
        {
            index = copy.index;
            forward = copy.forward;
        }

        private void setIndex(int index)
        {
            this.index = index;
        }

        public void swapDirection(bool isInside)
        {
            // Inside a cell the index first steps back one entry against the current walking
            // direction, then fix keeps it in range before the flip.
            if (isInside)
            {
                index += (forward ? -1 : 1);
            }
            fix();
            forward = !forward;
        }

        public bool equals(LevelObjectPath other)
        {
            if (other == null)
            {
                return false;
            }
            // Two paths are equal when built from the same string, whatever their position.
            return path.Equals(other.path);
        }

        public bool isActive()
        {
            return active;
        }

        public bool isStill()
        {
            return still;
        }

        public void setStill(bool still)
        {
            this.still = still;
        }

        public bool toCompute(int cellSize, int speed)
        {
            // Returns true once every cellSize / speed calls in integer division, e.g. 32 and 4
            // give every 8th call; when speed exceeds cellSize the quotient is 0 and every call
            // returns true. speed must not be 0.
            if (++step >= (cellSize / speed))
            {
                step = 0;
                return true;
            }
            return false;
        }

        public EDirection getFirstDirection()
        {
            return firstDirection;
        }

        /// <summary>
        /// Once ended the path stays stopped: computePath sets UNDEFINED and getCurrentDirection
        /// returns it.
        /// </summary>
        public void end()
        {
            this.ended = true;
        }
    }
}
