/*
 * Bit flags for app options; values combine with bitwise OR.
 */
using System;

[Flags]
public enum AppMaskEnum
{
    EnterCasionWithoutCheck = 1//进入后无需检查
}
