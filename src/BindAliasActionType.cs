using System;

     /// <summary>
    ///  平台(google, appstore)bindAlias回复的参数
    /// </summary>
    public struct BindAliasActionType
    {
        // action type
        public static String kGtResponseBindType = "bindAlias";

        // action type
        public static String kGtResponseUnBindType = "unbindAlias";
    }
