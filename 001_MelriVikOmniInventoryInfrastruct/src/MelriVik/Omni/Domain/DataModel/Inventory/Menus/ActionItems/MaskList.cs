using MelriVik.Omni.Domain.DataModel.Inventory.Masks;

namespace MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems
{
    /// <summary>
    /// Lists the masks of one type (and group, when given) under the caption Caption.
    /// </summary>
    public class MaskList : ActionItem
    {
        public MaskList(MaskType maskType, MaskGroup maskGroup, string caption)
        {
            MaskType = maskType;
            MaskGroup = maskGroup;
            Caption = caption;
        }

        public MaskType MaskType { get; private set; }
        public MaskGroup MaskGroup { get; private set; }
        public string Caption { get; private set; }
    }
}
