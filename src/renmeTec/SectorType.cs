using UnityEngine;

namespace renmeTec
{
    //扇形类型
    public enum SectorType
    {
	    /// <summary>
	    /// Six sectors spanning 60-degree steps; _COUNT holds the number of values.
	    /// </summary>
	    S360,
	    S60,
	    S120,
	    S180,
	    S240,
	    S300,
	    _COUNT
    }

    //方向类型
    public enum DirectionType
    {
	    /// <summary>
	    /// Six directions, one per sector; _COUNT holds the member count.
	    /// </summary>
	    NNE,  //东北偏北
	    E,    //东
	    SSE,  //东南偏南
	    SSW,  //西南偏南
	    W,    //西
	    NNW,  //西北偏北
	    _COUNT
    }
}
