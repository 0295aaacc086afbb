/*
 * Interface pairing Show, which takes JSON plus an S_TradeItem handler, with Clean.
 */
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public interface ContentInfo
{
    void Show(JsonObject json, GenericDelegate<S_TradeItem> handle);

    void Clean();
}
