using UnityEngine;

/// <summary>
/// 管理你自己拿到的球的位置
/// </summary>
public class PubBallArea : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
