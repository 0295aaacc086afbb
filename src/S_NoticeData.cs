/*
 * Adapts either a notice or an activity entry to a single read-only view. Each constructor stores
 * one source and sets IsActivity. Every getter then reads from the activity when IsActivity is
 * true, and otherwise from the notice or a fixed default.
 */
using System;

public class S_ActivityItem
{
    public int quest;
    public int count;
    public int status;
    public string title;
    public int flags;
    public int jump;
    public bool rule;
    public long lasttime;
    public string content;
    public string button_text;
}

public class S_Notice
{
    public string id;
    public string title;
    public string flags;
    public string content;
}

public class ActivityItemAdapter
{
    /// <summary>
    /// Only one of these two fields is set, chosen by the constructor used.
    /// </summary>
    private S_Notice _notice;
    private S_ActivityItem _activity;

    public ActivityItemAdapter(S_Notice notice)
    {
        IsActivity = false;
        _notice = notice;
    }

    public ActivityItemAdapter(S_ActivityItem activityItem)
    {
        IsActivity = true;
        _activity = activityItem;
    }

    public bool IsActivity { get; set; }
    public bool IsSelected { get; set; }

    /// <summary>
    /// Null for notices, since S_Notice has no quest number; for activities, the quest value.
    /// </summary>
    public int? ID
    {
        get
        {
            if (IsActivity)
            {
                return _activity.quest;
            }
            return null;
        }
    }


    /// <summary>
    /// Notices give an empty string rather than null.
    /// </summary>
    public string Button_text {
        get
        {
            if(IsActivity)
            {
                return _activity.button_text;
            }
            return string.Empty;
		}
    }
    public string Title   {
        get
        {
            return IsActivity ? _activity.title : _notice.title;
        }
    }

    /// <summary>
    /// S_Notice.flags is a string, so notices report 0 instead of parsing it.
    /// </summary>
    public int Flags    {
        get
        {
            return IsActivity ? _activity.flags : 0 ;
        }
    }

    public string Content    {
        get
        {
            return IsActivity ? _activity.content : _notice.content;
        }
    }

    public int? Jump
    {
        get
        {
            if (IsActivity)
            {
                return _activity.jump;
            }
            return null;
        }
    }

    /// <summary>
    /// Notices never display a rule; activities pass their rule flag through.
    /// </summary>
    public bool IsDisplayRule
    {
        get
        {

            return IsActivity ? _activity.rule : false;
        }
    }
}
