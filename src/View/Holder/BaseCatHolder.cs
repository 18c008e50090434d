/*
 * Base for game holders, holding the GameInfo that subclasses configure from.
 */
using UnityEngine;
using Module;

namespace View.Holder
{
    public class BaseCatHolder : MonoBehaviour
    {
        [HideInInspector]
        public GameInfo GameInfo;
    }
}
