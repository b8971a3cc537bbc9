/*
 * Defines the two basket display states, Expanded as 0 and Unexpanded as 1.
 */
using Com.Zenvalor.Phoebe.NetLink;

namespace Com.Zenvalor.Phoebe.FManager
{
    //**********************************
    //照片篮子状态枚举

    public enum PhotosBasketStates
    {
        Expanded = 0,
        Unexpanded = 1
    }
}
