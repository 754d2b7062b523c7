/// <summary>
/// One row each of a stage's CombineData and DismantleData tables, filled by InGame_DataList.
/// </summary>
public class ItemData
{
    public class CombineData
    {
        /// <summary>
        /// The item the combine gives.
        /// </summary>
        public string name;
        /// <summary>
        /// The items it takes, as one text that contains every name, e.g. "item_a,item_b".
        /// </summary>
        public string needItems;
    }

    public class DismantleData
    {
        /// <summary>
        /// The items the dismantle gives, separated by commas.
        /// </summary>
        public string data;
    }
}
