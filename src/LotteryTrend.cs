/*
 * Dialog that plots recent lottery outcomes as a line chart. OnCreate destroys the dots and lines
 * already drawn and requests the trend after 0.1 s. The base class passes the reply to
 * onGetEveryColorOutCome, which starts SetData. SetData waits until the dialog is at scale
 * (1,1,1), derives the grid from StartPoint and EndPoint, and left-pads the outcomes to 20 entries
 * with -1. Draw then places a dot for each real outcome and a line to the next one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.UI;

public class LotteryTrend : DialogBase
{
    public Transform StartPoint;
    public Transform EndPoint;

    public GameObject DotPrefab;
    public GameObject LinePrefab;

	public GameObject TrendPrefab;
	public Text LastGoldDragenTime;
	public Text LastGoldTurtleTime;
    
    /// <summary>
    /// These are only starting values; SetData recomputes both from the anchor points before
    /// anything is drawn.
    /// </summary>
    private float GridWidth = 42.1f;
    private float GridHeight = 46f;

    private List<GameObject> Dots = new List<GameObject>();
    private List<GameObject> Lines = new List<GameObject>();

    /// <summary>
    /// The scale SetData waits for before it measures anchor positions.
    /// </summary>
    Vector3 size= new Vector3(1,1,1);
    
	void Start () 
    {
       
	}
	
	protected override void OnCreate () 
    {
        foreach (GameObject obj in Lines)
        {
            Destroy(obj);
        }
        foreach (GameObject obj in Dots)
        {
            Destroy(obj);
        }   
        
        LeanTween.delayedCall(this.gameObject, 0.1f, () =>
        {
            GetLotteryTrend();
        });
	}

	public override void Close()
    {
		LotteryDialog.Instance.DeSpwan(transform);
	}

    protected override void onGetEveryColorOutCome(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        StartCoroutine(SetData(json));
    }

	protected override void OnDispose()
    {
		// Cancels the delayed trend request when the dialog is despawned less than 0.1 s after it
		// was created.
		LeanTween.cancel(this.gameObject);
	}



    /// <summary>
    /// The row is the outcome value itself. For example, column 3 and row 2 give StartPoint plus
    /// (3*GridWidth, 2*GridHeight).
    /// </summary>
    private Vector3 GetPosition(int column, int row)
    {
        float x = StartPoint.position.x + GridWidth * column;
        float y = StartPoint.position.y + GridHeight * row;
        return new Vector3(x, y, 0);
    }

    bool GetTransFormSize()
    {
        bool isTrue = size == transform.localScale;   
        return isTrue;
    }

    IEnumerator SetData(SimpleJson.JsonObject json)
    {
        // Anchor world positions are read only at scale 1, so the grid isn't measured while the
        // dialog is scaled.
        yield return new WaitUntil(() => GetTransFormSize());
        // 20 columns span 19 gaps and 7 rows span 6, so columns 0..19 and values 0..6 fall between
        // StartPoint and EndPoint.
        GridWidth = (EndPoint.position.x - StartPoint.position.x) / 19;
        GridHeight = (EndPoint.position.y - StartPoint.position.y) / 6;

        List<int> outCome = JsonConvert.DeserializeObject<List<int>>(json["outCome"].ToString());
		if (json.ContainsKey("lastGoldDragon") && json.ContainsKey("lastGoldTurtle"))
		{
			string DragenTime = json["lastGoldDragon"].ToString();
			string TurtleTime = json["lastGoldTurtle"].ToString();
			LastGoldDragenTime.text = DragenTime=="1970-01-01 08:00:00"?string.Empty:DragenTime;
            LastGoldTurtleTime.text = TurtleTime=="1970-01-01 08:00:00"?string.Empty:TurtleTime;
		}
		// With 15 outcomes the offset is 5, so five -1 entries are prepended and the latest result
		// sits in the last column. With more than 20 outcomes the offset is negative and nothing
		// is inserted.
		var offset = 20 - outCome.Count;
        for (int i = 0; i < offset; i++)
        {
            outCome.Insert(0,-1);
        }
        Draw(outCome);
    }

    private void Draw(List<int> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            // Padding entries get no dot and no line.
            if (data[i]<0)
            {
                continue;
            }
            // Each real point gets a line to the next point; the last column gets only its dot.
            if (i + 1 < data.Count)
            {
                DrawLine(GetPosition(i, data[i]), GetPosition(i + 1, data[i + 1]));
            }
            DrawDot(GetPosition(i, data[i]));
        }
    }

    private void DrawLine(Vector3 startPosition, Vector3 endPosition)
    {
        Vector3 direction = endPosition - startPosition;
        GameObject line = Instantiate(LinePrefab);
        line.transform.SetParent(transform, false);
        line.transform.position = startPosition;
        float distance = Vector3.Distance(startPosition, endPosition);
        // The line is stretched along its local Y by the distance and then rotated so that its up
        // axis points at the end point.
        line.transform.localScale = new Vector3(1, distance, 1);
        line.transform.eulerAngles = Quaternion.FromToRotation(Vector3.up, direction).eulerAngles;
        Lines.Add(line);
    }

    private void DrawDot(Vector3 position)
    {
        GameObject dot = Instantiate(DotPrefab);
        dot.transform.SetParent(transform, false);
        Dots.Add(dot);
        dot.transform.position = position;
    }
}
