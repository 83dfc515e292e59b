namespace Lanrivo.Liblary
{
    // セパレーター
    public enum EnumCsvSeparatorType
    {
        /// <summary>
        /// Member order fixes the underlying values: TAB is 0, COMMA is 1.
        /// </summary>
        TAB,        //タブ
        COMMA       //カンマ
    }
}
