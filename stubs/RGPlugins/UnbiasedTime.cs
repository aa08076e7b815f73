// Stand-in for the UnbiasedTime plug-in (cheat-proof clock): here the device clock.
using System;

public class UnbiasedTime
{
    static UnbiasedTime instance;

    public static UnbiasedTime Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UnbiasedTime();
            }
            return instance;
        }
    }

    public DateTime Now()
    {
        return DateTime.Now;
    }
}
