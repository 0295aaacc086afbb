/*
 * Static helpers that build Resources paths from type ids and names and load prefabs, sprites and
 * materials from them. Nothing is cached here, so each property get or call loads again through
 * Resources.Load. That returns null when no asset matches the path.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourcesManager
{
    public static GameObject LoadQuadPrefab()
    {
        return Resources.Load("Quad") as GameObject;
    }

    /// <summary>
    /// Tries the five FishMaterialType names 0 to 4 under FishMaterialPath + type + "/". Materials
    /// that are not found are skipped, so the list can be shorter than five or empty.
    /// </summary>
    public static List<Material> LoadFishMaterial(int type)
    {
        List<Material> resultList = new List<Material>();
        for (int i = 0; i < 5; i++)
        {
            string path = ConfigManager.GameConfig.FishMaterialPath + type.ToString() + "/" + ((FishMaterialType)i).ToString();
            Material material = Resources.Load<Material>(path);
            if (material != null)
            {
                resultList.Add(material);
            }
        }
        return resultList;
    }
    /// <summary>
    /// Type 5, for example, loads "Bullet/5".
    /// </summary>
    public static GameObject GetBulletPrefab(int type)
    {
        string searchPath = string.Format("Bullet/{0}", type);
        return Resources.Load(searchPath) as GameObject;
    }
    public static GameObject GetCannonPrefab(int type)
    {
        string searchPath = string.Format("Cannon/{0}", 0);
        return Resources.Load(searchPath) as GameObject;
    }

    public static GameObject BubblePrefab
    {
        get
        {
            return Resources.Load("Parts/Bubble") as GameObject;
        }
    }

    public static GameObject ScorePrefab
    {
        get
        {
            return Resources.Load("Parts/Score") as GameObject;
        }
    }

    public static GameObject CannonFirePrefab
    {
        get
        {
            return Resources.Load("Parts/CannonFire_4") as GameObject;
        }
    }

    public static GameObject TargetPrefab
    {
        get
        {
            return Resources.Load("Parts/Target") as GameObject;
        }
    }

    public static GameObject BombTargetPrefab
    {
        get
        {
            return Resources.Load("Parts/BombTarget") as GameObject;
        }
    }


    public static GameObject DotPrefab
    {
        get
        {
            return Resources.Load("Parts/Dot") as GameObject;
        }
    }

    /// <summary>
    /// Types 2 and below use gun sprite 9, so type 1 loads "Cannon/Gun/9" and type 4 loads
    /// "Cannon/Gun/4".
    /// </summary>
    public static void LoadCannonSprite(int type, out Sprite gun, out Sprite platform)
    {
        if (type <= 2)
        {
            type = 9;
        }
        gun = Resources.Load<Sprite>(string.Format("Cannon/Gun/{0}", type));
        if (type <= 2)
        {
            platform = Resources.Load<Sprite>("Cannon/Platform/base");
        }
        else
        {
            platform = Resources.Load<Sprite>("Cannon/Platform/super");
        }
    }

    /// <summary>
    /// Uses the type as given, without the mapping LoadCannonSprite applies to low types.
    /// </summary>
    public static Sprite LoadGunSprite(int type)
    {
        return Resources.Load<Sprite>(string.Format("Cannon/Gun/{0}", type));
    }


    /// <summary>
    /// The path uses the enum's numeric value, not its name.
    /// </summary>
    public static GameObject LoadDropitemPrefab(DropTypeEnum type)
    {
        string path = string.Format("Drop/{0}", (int)type);
        return Resources.Load(path) as GameObject;
    }

    public static GameObject LightningPrefab
    {
        get
        {
            return Resources.Load("Parts/Lightning") as GameObject;
        }
    }

    public static GameObject LightningPotPrefab
    {
        get
        {
            return Resources.Load("Parts/lightning_point") as GameObject;
        }
    }

    /// <summary>
    /// Prop types 100 through 124 all share the sprite "Props/100". For example, 117 loads
    /// "Props/100" and 125 loads "Props/125".
    /// </summary>
    public static Sprite LoadPropsSprite(int type)
    {
        if (type >= 100 && type <= 124)
        {
            type = 100;
        }
        return Resources.Load<Sprite>(string.Format("Props/{0}", type));
    }

    public static GameObject LoadNewRoleProps(int type)
    {
        return Resources.Load(string.Format("NewRoleProp/{0}", type)) as GameObject;
    }

    public static Sprite LoadFragmentSprite()
    {
        return Resources.Load<Sprite>("Fragment/1");
    }

    public static Sprite LoadGiftSprite(int type)
    {
        return Resources.Load<Sprite>(string.Format("Gift/{0}", type));
    }

    public static GameObject BagItemPrefab
    {
        get
        {
            return Resources.Load("Props/BagItem") as GameObject;
        }
    }
    public static GameObject MessageBoxPrefab
    {
        get
        {
            return Resources.Load("Parts/MessageBox") as GameObject;
        }
    }

    public static GameObject RewardPrefab
    {
        get
        {
            return Resources.Load("Parts/Reward") as GameObject;//注册登陆完成获得奖励
        }
    }

    /// <summary>
    /// The player's avatar string is parsed as a header id. A failed parse, for example an empty
    /// avatar, falls back to DefaultHeaderID, while "7" loads "Header/7".
    /// </summary>
    public static Sprite HeaderSprite
    {
        get
        {
            int hearID = ConfigManager.GameConfig.DefaultHeaderID;
            if (int.TryParse(Global.Instance.PlayerInfo.avatar, out hearID) == false)
            {
                hearID = ConfigManager.GameConfig.DefaultHeaderID;//如果自己的头像为空或无法解析，使用默认头像
            }
            return Resources.Load<Sprite>(string.Format("Header/{0}", hearID));
        }
    }

    /// <summary>
    /// Id 0 means no header and maps to the default id. Any other id is loaded as given.
    /// </summary>
    public static Sprite GetHeaderSprite(int id)
    {
        if (id == 0)
        {
            id = ConfigManager.GameConfig.DefaultHeaderID;
        }
        return Resources.Load<Sprite>(string.Format("Header/{0}", id));
    }
}
