/// <summary>
/// Mutable generic pair: first and second get or set the key and value passed to the constructor,
/// and equality stays by reference.
/// </summary>
public class Pair<TKey,TValue>{

    public Pair(TKey key,TValue value){
        k=key;
        v=value;
    }
    private TKey k;
    private TValue v;

    public TKey first{
        get{
            return k;
        }
        set{
            k=value;
        }
    }

    public TValue second{
        get{
            return v;
        }
        set{
            v=value;
        }
    }
}
