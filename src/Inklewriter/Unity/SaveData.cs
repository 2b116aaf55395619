/*
 * The serializable record of a save: the chosen option indexes, in order.
 */
using System.Collections.Generic;

namespace Inklewriter.Unity
{
    [System.Serializable]
    public class SaveData
    {
        public List<int> optionIndexes;
    }
}
