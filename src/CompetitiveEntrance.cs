/*
 * Entry menu for the PVP modes. On creation it requests the PVP config and writes each mode's
 * first opening time into the matching Opentimes label. The quick button closes the menu and
 * requests room config 1. The grand button swaps to the GrandCompetitive dialog.
 */
using System.Collections.Generic;
using SimpleJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class CompetitiveEntrance : DialogBase
{
    public List<Text> Opentimes;

    public void OnQuickPVPClicked()
    {
        DialogFactory.Instance.DeSpwan(this.transform);
        GetPvPRoomConfig(1);
    }

    public void OnGrandPVPClicked()
    {
        DialogFactory.Instance.DeSpwan(this.transform);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GrandCompetitive);
    }

    protected override void OnCreate()
    {
        GetPVPConfig();
    }

    protected override void onGetPvPConfig(SimpleJson.JsonObject json)
    {
        List<S_PVPConfigItem> list = JsonConvert.DeserializeObject<List<S_PVPConfigItem>>(json["openConfig"].ToString());
        for (int i = 0; i < list.Count;i++)
        {
            Opentimes[i].text = list[i].openTime[0];
        }

        Debug.Log(json.ToString());
    }

    protected override void OnDispose()
    {
    }
}
