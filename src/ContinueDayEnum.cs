/*
 * Each day count is a distinct power of two, so flags combine.
 */
using System;

[Flags]
public enum ContinueDayEnum
{
    ThreeDays = 1,
	FiveDays = 2,
	SevenDays = 4
}
