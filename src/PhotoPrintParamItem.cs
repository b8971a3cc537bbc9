/*
 * Immutable price entry for one print size: the paper sides in inches and a unit price for each of
 * two paper kinds, all fixed by the constructor.
 */
namespace Com.Zenvalor.Phoebe.FManager
{
    /// <summary>
    /// 一种冲印尺寸的参数：相纸尺寸（英寸）和单价
    /// </summary>
    public class PhotoPrintParamItem
    {
        /// <summary>
        /// 短边（英寸）
        /// </summary>
        public readonly double ShortSideInch;

        /// <summary>
        /// 长边（英寸）
        /// </summary>
        public readonly double LongSideInch;

        /// <summary>
        /// 富士相纸单价
        /// </summary>
        public readonly double PriceFuji;

        /// <summary>
        /// 柯达相纸单价
        /// </summary>
        public readonly double PriceKodak;

        /// <summary>
        /// Values are stored as given; nothing reorders the sides or checks the prices.
        /// </summary>
        public PhotoPrintParamItem(double shortSideInch, double longSideInch, double priceFuji, double priceKodak)
        {
            ShortSideInch = shortSideInch;
            LongSideInch = longSideInch;
            PriceFuji = priceFuji;
            PriceKodak = priceKodak;
        }
    }
}
