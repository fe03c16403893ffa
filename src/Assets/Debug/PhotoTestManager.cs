/*
 * Declares an inspector-driven photo test: pasted spreadsheet text, flags to set it or step to the
 * next or previous photo, an index, input labels, and photo textures.
 */
using UnityEngine;
using System.Collections.Generic;

public class PhotoTestManager : MonoBehaviour
{

  [HeaderAttribute("エクセルでセル内の改行をなくしてからコピペして使用、グループ・メンバーID・フォトIDの行の値を取得.")]
  public string m_setTest;

  [HeaderAttribute("m_setTestに入れた内容をセット開始.")]
  public bool m_isSet;

  [HeaderAttribute("次のフォトに進む.")]
  public bool m_isNext;

  [HeaderAttribute("前のフォトに戻る.")]
  public bool m_isBack;

  public int m_nowNum;
  private List<stPhotoData> m_photoDataList;
  public UILabel m_inputMemberId;
  public UILabel m_inputPhotoId;
  public UILabel m_inputGroupId;
  private int m_memberId;
  private int m_photoId;
  public UIButton m_decideBtn;
  public UIButton m_backBtn;
  public UITexture m_photoDisc;
  public UITexture m_photoCont;
  public UITexture m_photoPhotol;
  public UITexture m_photoFace;
  public UITexture m_photoProf;
  public UILabel m_memberName;

  private List<string> m_prePath;

  /// <summary>
  /// One parsed entry from m_setTest, holding the member, photo and group IDs for one photo.
  /// </summary>
  private struct stPhotoData
  {
    public int m_memberId;
    public int m_photoId;
    public int m_groupId;
  }
}
