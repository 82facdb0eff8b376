/*
 * A COM dispatch interface with a fixed GUID. Its single method compares two image files, using a
 * byte threshold, and returns the percentage difference as a 4-byte float.
 */
using System;
using System.Runtime.InteropServices;

namespace CALVONO.Common.ImageComparison
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("57b01751-f9f0-40b2-b252-947546c52456")]
    public interface _ImageTool
    {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.R4)]
        float GetPercentageDifference(string image1Path, string image2Path, byte threshold);

    }
}
