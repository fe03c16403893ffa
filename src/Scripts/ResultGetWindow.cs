using UnityEngine;

public class ResultGetWindow : MonoBehaviour {

  //--------------------
  // 関数
  //--------------------

  // Use this for initialization
  void Start () 
  {
  }

  // Update is called once per frame
  void Update () 
  {
  }

  private void SetParam()
  {
  }
}
