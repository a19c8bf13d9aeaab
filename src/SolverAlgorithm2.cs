using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static BoardData;

public class SolverAlgorithm2
{
    public enum State
    {
        None,
        Solved,
        NotSolved
    }

    public static State currentState;

    public static class Constants
    {
        public const int Rows = 6;              // Number of ROWS in matrix
        public const int Columns = 6;           // Number of Columns in matrix  
        public const int OUT = 2;               // Default Target Vehicle
        public const int MaxN = 18;             // Maximum other vehicles
    }

    public static class Globals
    {
        private static int _N;
        public static int[] _Rlen = new int[18];    // Stores Length of Vehicles
        public static int[] _RCind = new int[18];   // Stores Column for Horizontal Vehicles and Row for Vertical Vehicles
        public static bool[] _HV  = new bool[18];   // Stores true for Horizontal Vehicles and false for Vertical Vehicles
        
        public static int GetN()
        {
            return _N;
        }

        public static void SetN(int j)
        {
            _N = j;
        }

        public static int GetRlen(int i)
        {
            return _Rlen[i];
        }

        public static void SetRlen(int i, int j )
        {
            _Rlen[i] = j;
        }

        public static int GetRCind(int i)
        {
            return _RCind[i];
        }

        public static void SetRCind(int i, int j)
        {
            _RCind[i] = j;
        }

        public static bool GetHV(int i)
        {
            return _HV[i];
        }
      
        public static void SetHV(int i, bool j)
        {
            _HV[i] = j;
        }
    }

    [System.Serializable]
    public class POS
    {
        private int[] R = new int[18];              // Position of Each Vehicles   
        public int prev;
     
        public POS() { }
       
        public void Set(int ind, int val)
        {
            R[ind] = val;
            
        }

        public int Get(int ind)
        {
            return R[ind];

        }

        public void MoveF(int ind)
        {
            R[ind]++;
        }

        public void MoveB(int ind)
        {
            R[ind]--;
           
        }

        /// <summary>
        /// A state is legal when every vehicle lies inside the 6x6 grid and no two vehicles share a
        /// cell; only vehicles 0..N-1 are checked.
        /// </summary>
        public bool Valid()
        {
            bool[,] arr = new bool[Constants.Rows, Constants.Columns];
            Populate(arr, false);
            for (int i = 0; i < Globals.GetN(); i++)
            {
                if (this.R[i] < 0)
                    return false;
                if (Globals.GetHV(i))
                {
                    if (this.R[i] + Globals.GetRlen(i) > Constants.Columns)
                        return false;
                }
                else
                {
                    if (this.R[i] + Globals.GetRlen(i) > Constants.Rows)
                        return false;
                }
            }

            for (int i = 0; i < Globals.GetN(); i++)
            {
                if (Globals.GetHV(i))
                {
                    for (int j = this.R[i]; j < this.R[i] + Globals.GetRlen(i); j++)
                    {
                        // Horizontal vehicles are indexed [row, column] with the row taken from
                        // RCind and the position giving the column.
                        if (arr[Globals.GetRCind(i), j])
                            return false;
                        else
                            arr[Globals.GetRCind(i), j] = true;
                    }
                }
                else
                {
                    for (int j = this.R[i]; j < this.R[i] + Globals.GetRlen(i); j++)
                    {
                        // Vertical vehicles use the position as the row and RCind as the column,
                        // the same [row, column] layout as above.
                        if (arr[j, Globals.GetRCind(i)])
                            return false;
                        else
                            arr[j, Globals.GetRCind(i)] = true;
                    }
                }
            }

            return true;
        }

        public void Populate(bool[,] arr, bool value)
        {
            for (int i = 0; i < Constants.Rows; i++)
            {
                for (int j = 0; j < Constants.Columns; j++)
                {
                    arr[i, j] = value;
                }
            }
        }

        public override int GetHashCode()
        {
            // Packs up to ten vehicle positions into 3 bits each (shift 0, 3, 6 ... 27); positions
            // 0..5 fit in 3 bits, so vehicles 0..9 give distinct keys and later ones only go
            // through Equals.
            uint key = 0;
            uint ele = 0;
            int steps;

            for (long i = 0; i < Globals.GetN(); ++i)
            {
                // Past ten vehicles the shift would reach 30 and more, so the key stops there;
                // equal states still get equal keys.
                if (i > 9) break;
                ele = (uint)R[i];
                steps = (int)i * 3;
                key = key | ele << (steps & 31);
            }
            return (int)key;
        }
        
        /// <summary>
        /// Two states are equal when every vehicle of the first N has the same position; prev is
        /// not compared, so a state reached by another parent counts as already seen.
        /// </summary>
        public override bool Equals(object obj1)
        {
            int v1, v2;
            POS A = obj1 as POS;
            POS B = this;
            

            // Returns false when comparison is done against a null variable
            if (obj1 == null)
                return false;
            //Declaring if the references of both the compared variables are the same
           
            if (object.ReferenceEquals(A, B))
                return true;

            //comparing the position of each vehicle
            for (int i = 0; i < Globals.GetN(); ++i)
            {
                v1 = A.Get(i);
                v2 = B.Get(i);
                if (v1 != v2)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies only the first N positions plus prev, so the copy is only meaningful for the
        /// current board size held in Globals.
        /// </summary>
        public POS CreateDeepCopy(POS inputcls)
        {
            POS temp = new POS();
            temp.ShallowCopy(inputcls);
            return temp;
        }

        public void ShallowCopy(POS inputcls)
        {
            for (int i = 0; i < Globals.GetN(); i++)
            {
                R[i] = inputcls.R[i];
            }
            this.prev = inputcls.prev;
        }

        /// <summary>
        /// Finds the vehicle whose position differs between this parent state and its child A; dir
        /// 0/1 is horizontal back/forward and 2/3 is vertical back/forward, with move as the step
        /// count.
        /// </summary>
        public void moveCalculation(POS A, out int indx, out int move, out int dir)
        {
            int n = Globals.GetN();
            int diff;
            indx = 0;
            dir = 0;
            move = 0;
            for (int i = 0; i < n; i++)
            {
                // Parent minus child: a negative difference means the child moved forward (right
                // or down), e.g. 1 - 3 = -2 gives move 2.
                diff = this.R[i] - A.R[i];
                if (diff == 0)
                    continue;
                if (Globals.GetHV(i))
                {
                    if (diff < 0)
                    {
                        indx = i;
                        move = -diff;
                        dir = 1;  
                    }
                    else
                    {
                        indx = i;
                        move = diff;
                        dir = 0;
                    }
                }
                else
                {
                   

                    if (diff < 0)
                    {
                        indx = i;
                        move = -diff;
                        dir = 3;
                    }
                    else
                    {
                        indx = i;
                        move = diff;
                        dir = 2;
                    }
                }
            }
        }
    }

    public class Search
    {
        public POS init = new POS(); // Initial Positions
        public POS final = new POS();
        public Queue<POS> bfs = new Queue<POS>(); // This is a queue
        public List<POS> keep = new List<POS>();
        public HashSet<POS> Store = new HashSet<POS>(); // This is the best data structure for speed
        public int outind;  // Vehicle at Target.             
        public int icount;

        // GET INITIAL VALUES FROM LIST
        public void GetInit(List<Block> b)
        {
            Globals.SetN(b.Count);
            for (int i = 0; i < Globals.GetN(); i++)
            {
                if ((b[i].isHorizontal))
                {
                    Globals.SetHV(i, true);
                    Globals.SetRlen(i, b[i].length);
                    Globals.SetRCind(i, b[i].y);
                    init.Set(i, b[i].x);
                }
                else
                {
                    Globals.SetHV(i, false);
                    Globals.SetRlen(i, b[i].length);
                    Globals.SetRCind(i, b[i].x);
                    init.Set(i, b[i].y);
                }
            }
            // The initial state points at index 0 of keep, so reconstruction must stop on reaching
            // it by comparing positions, not by following prev.
            init.prev = 0;
        }

        // FIND TARGET VEHICLE
        public void FindKey()
        {
            for (int i = 0; i < Globals.GetN(); i++)
            {
                // The target is the last horizontal vehicle in row 2; if none exists outind keeps
                // its earlier value.
                if (Globals.GetHV(i) && Globals.GetRCind(i) == 2)
                    this.outind = i;
            }
        }

        // CHECK IF STATES A AND B ARE SAME
        public bool equals(POS A, POS B)
        {
            for (int i = 0; i < Globals.GetN(); ++i)
            {
                if (A.Get(i) != B.Get(i))
                {
                    return false;
                }
            }
            return true;
        }

        /*  CHECKING IF A STATE ALREADY EXIST IN store(A HASH SET)
            METHOD : AS THE STATES ARE ADDED TO SET,THEY ALSO ARE ADDED TO KEEP (A LIST)
            SO WHENEVER WE ADD NEW VALUES TO STORE WE VERIFY IF IT ALREADY EXISTS IN STORE AND PERFORM BFS  
            IF ALREADY NOT EXIST ORELSE DISCARD WITHOUT PUTING IT IN BFS*/
        public bool Marked(POS A)
        {
            if (Store.Contains(A))
                return true;
            else
                return false;

        }

        /*   1) Remove one state from the queue and try to move every car from it,
             2) For eg : in first iteration we REMOVE the special initial state and move whichever way we can make
             successors with the state we continue   
             3) If a move brings the target car to the exit we set solved to true
             4) For Vertical moves l1 move up and ,l2 move down and that also for horizontal vehicles
             5) When we can't make anymore moves for a car we move onto next car, for eg. If a car already among other cars
              at start in left then it can't be moved further that way and we move to next car
        */
        public void BFS()
        {

            // Runs until a state frees the target or the queue empties; the caller must seed bfs,
            // Store and keep with the start state and reset currentState to None.
            while (currentState == State.None)
            {
                if (this.bfs.Count == 0)
                {
                    currentState = State.NotSolved;
                    break;
                }
                POS state = bfs.Dequeue();
                POS next = state.CreateDeepCopy(state);
            
                // One working copy is reused for each vehicle; each direction starts again from
                // the dequeued state so moves of different vehicles never combine.
                for (int i = 0; i < Globals.GetN(); i++)
                {
                    next.ShallowCopy(state);


                    // icount is the index in keep of the state being expanded, so it only matches
                    // when keep and the queue are filled in the same order starting from the
                    // initial state at index 0.
                    next.prev = icount;

                    // Slides the vehicle step by step until it hits a wall or another vehicle;
                    // each distance one or more cells away is one BFS move.
                    while (true)
                    {
                        next.MoveF(i);
                        if (next.Valid() == false)
                            break;
                        else
                        {
                            // An already seen position is skipped but the slide goes on, because
                            // cells further on may still be new.
                            if (Marked(next))
                                continue;
                            else
                            {
                                
                                // A fresh copy is stored since next keeps being changed by the
                                // loop.
                                POS copy = next.CreateDeepCopy(next);
                                bfs.Enqueue(copy);
                                Store.Add(copy);
                                keep.Add(copy);
                                counter++;
                                // The target is out when its far end reaches column 6; only
                                // forward moves are tested, so only slides toward the exit can
                                // finish the search.
                                if (i == this.outind && (copy.Get(this.outind) + Globals.GetRlen(this.outind)) == Constants.Columns)
                                {
                                   
                                    this.final = copy;
                                    ControlCenter.Instance.solved = true;
                                    // Setting Solved ends the outer loop only after this dequeued
                                    // state is fully expanded, so later children may still be
                                    // queued.
                                    currentState = State.Solved;
                                }
                            }
                        }
                    }
                  
                    next.ShallowCopy(state);


                    next.prev = icount;

                    while (true)
                    {
                        next.MoveB(i);
                        if (next.Valid() == false)
                            break;
                        else
                        {
                            if (Marked(next))
                                continue;
                            else
                            {
                                POS copy = next.CreateDeepCopy(next);
                                bfs.Enqueue(copy);
                                Store.Add(copy);
                                keep.Add(copy);
                                counter++;
                            }
                        }
                    }

                }
                // Advances in step with the dequeue order so the next state's children record the
                // right parent index.
                icount++;
            }
        }

    }

    //Default Values
    public static List<string> solution;         // To Store Moves for Final Solution

    public static int counter = 1;          // To Count Number of Moves Made    

    public static Search search;  // Object to call BFs

    public static void PostSolve()
    {
        int blockId;
        int move;
        int dir;

        ControlCenter.Instance.HintMoves = new List<Move>();

        if (currentState == State.NotSolved)
        {
            Debug.Log("NOT DONE");
        }

        if (currentState == State.Solved)
        {
            // Walks prev links back from the goal to the start, inserting each move at the front
            // so the hints come out in play order.
            POS state = search.final;
            // Passing till we reach the very First POS
            while (true)
            {
                if (search.equals(state, search.init))
                    break;
                // stepping back to the parent state
                POS parent = search.keep[state.prev];

                parent.moveCalculation(state, out blockId, out move, out dir);
                Direction direction = Direction.None;
                if (dir == 2)
                {
                    direction = Direction.Up;
                }
                if (dir == 3)
                {
                    direction = Direction.Down;
                }

                if (dir == 0)
                {
                    direction = Direction.Left;
                }

                if (dir == 1)
                {
                    direction = Direction.Right;
                }
                ControlCenter.Instance.HintMoves.Insert(0, new Move(blockId,move, direction));
                // Overwrites the current state with its parent in place, so the goal state in keep
                // is changed during the walk.
                state.ShallowCopy(parent);
            }
            counter = 0;
            ControlCenter.Instance.solved = false;
        }
        ControlCenter.Instance.isHint = false;
    }
}
