/*
 * Lists platform identifier strings as compile-time constants. Several of them equal the type
 * constants of the channel classes in PInfoSet. SDKConnector.PT exposes the platformType string
 * reported at init, which can be compared with these.
 */
using UnityEngine;

public class StarPlatformType {
    public const string ANZHI = "anzhi";
    public const string BAIDU = "baidu";
    public const string M4399 = "m4399";
    public const string QIHOO = "qihoo";
    public const string GUOPAN = "guopan";
    public const string XIAOMI = "mi";
    public const string UC = "uc";
    public const string HAIMA = "haima";
    public const string KY = "ky";
    public const string TBT = "tbt";
    public const string GOOGLE = "google";
    public const string TENCENT = "tencent";
    public const string JIMU = "jimu";
    public const string WANDOUJIA = "wdj";
    public const string MUMAYI = "mumayi";
    public const string HUAWEI = "huawei";
    public const string DL = "dl";
    public const string STARPAY = "star";
    public const string APPLE = "apple";
}
