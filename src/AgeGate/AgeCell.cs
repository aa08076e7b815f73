/*
 * State for one text cell of the age scroller. Setting TargetIndex first copies the old target
 * into CurrentIndex, so the pair records the slot just left and the slot being approached.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AgeGate
{
    [System.Serializable]
    public class AgeCell
    {
        public int TargetIndex
        {
            get
            {
                return _Target;
            }
            set
            {
                CurrentIndex = _Target;
                _Target = value;
            }
        }
        public int CurrentIndex
        {
            get;
            set;
        }
        public int YearValue
        {
            get;
            set;
        }

        public Text cell;

        private int _Target;
    }
}
