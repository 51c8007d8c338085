// C1.Win.C1FlexGrid.Util.BaseControls の BorderStyleEnum（グリッドの枠線の種類）の代わり。
namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum
    {
        /// <summary>
        /// Only FixedSingle exists here, while the library's enum also has other kinds, such as
        /// None and Fixed3D.
        /// </summary>
        FixedSingle,
    }
}
