/// <summary>
/// Three plain holders. The page info and the result share psrGold, psrAward, waitTimer and
/// psrCounter, and the result and the balance both name a card by cardId and name.
/// </summary>
public class S_FruiteMachinePageInfo {
    
    public int psrGold;
    public int psrAward;
    public int waitTimer;
    public int psrCounter;
}

public class S_FruiteMachineResultInfo {
    
    public int cardId;
    public string name;
    public int psrGold;
    public int psrAward;
    public int waitTimer;
    public int psrCounter;
}

public class S_FruiteMachineBalanceInfo {
    
    public int uid;
    public int total;
    public int score;
    public int cardId;
    public string name;
    public long money;
}
