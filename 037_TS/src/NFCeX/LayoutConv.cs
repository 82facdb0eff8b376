/*
 * Lists four values, numbered 0 through 3 in declaration order, for ConverterLoteParaXml.
 */
using System;
using System.Runtime.InteropServices;

namespace NFCeX
{
    [Guid("0EF35C76-5E61-4894-B5E8-77402E130517")]
    public enum LayoutConv
    {
        lkTXTDic,
        lkTXTDataSet,
        lkTXTRec,
        lkTXTJson
    }
}
