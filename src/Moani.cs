///<summary>
///カメラ用モーションビューワ
///・MODlib形式対応
///</summary>
using UnityEngine;
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Plays a camera motion stored in a binary file taken from
/// LiveAssetDownLoad.g_liveModelData.cameraData. Start resets the frame counters, then Init copies
/// bytes into unmanaged memory and marshals them into a header, an offset table and each object's
/// header and keys. Keys of kind OBJ fill m_ParentObjKey and keys of kind FCAM fill m_ObjKey. Each
/// Update turns the music time at 30 frames per second into a key index and writes that key's
/// converted position, rotation and field of view to m_camera. Init must finish before the first
/// Update, because Update reads m_ObjKey, m_ParentObjKey and the SoundControl found by tag.
/// </summary>
public class Moani : MonoBehaviour {


	//
	// ファイルロード構造体
	//

	// ヘッダー
	private struct MAFHEADER {
		/// <summary>
		/// Field order matters: PtrToStructure fills these sequential fields in declaration order
		/// straight from the file bytes, so reordering them shifts every later read.
		/// </summary>
		public byte		m_Version;		// バージョン
		public byte		m_Endian;		// エンディアン
		public ushort	m_Reserved;		// 空き
		public short	m_FrameLen;		// モーションのフレーム数
		/// <summary>
		/// Sets how many object offsets follow the header and how many objects Init walks.
		/// </summary>
		public short	m_ObjLen;		// オブジェクト数
	}
	
	// オブジェクトのヘッダ
	private struct MAFOBJHEAD {
		public short	m_ParentNo;		// 親オブジェクトの番号
		public short	m_BaseNo;		// 自身のオブジェクト番号
		public ushort	m_KeyLen;		// キーの個数
		/// <summary>
		/// Compared with the eMAFOBJ values cast to byte: 0 is OBJ and 1 is FCAM.
		/// </summary>
		public byte		m_Kind;			// オブジェクトのタイプ（eMAFOBJKIND）
		public byte		m_Flag;			// オブジェクトの状態
		public uint		m_Param;		// タイプ固有情報
	}
	
	// キーヘッダ
	private struct MAFOBJKEYHEAD {
		public ushort	m_Frame;		// キーのアップデートを行うフレーム
		public ushort	m_Reserved;		// 空き
	}
	
	// eMAFOBJKIND_FCAM（3Dソフトには無い）
	private struct MAFOBJKEY_FC {
		/// <summary>
		/// Each key is read as Marshal.SizeOf(MAFOBJKEY_FC) bytes, with each Vector3 taken as three
		/// consecutive floats.
		/// </summary>
		public MAFOBJKEYHEAD	sHead;
		public Vector3			m_sPos;
		public Vector3			m_sRot;
		public Vector3			m_sScale;
		public float			m_Visible;
		public float			m_Fov;
		public float			m_DofA;
		public float			m_DofZ;
	};

	// eMAFOBJKIND_O
	private struct MAFOBJKEY_O {
		public MAFOBJKEYHEAD	sHead;
		public Vector3			m_sPos;
		public Vector3			m_sRot;
		public Vector3			m_sScale;
		public float			m_Visible;
		public Vector2			m_sUV;
	};

	// eMAFOBJKIND_TC(3Dソフトには無い)
	private struct MAFOBJKEY_TC {
		public MAFOBJKEYHEAD	sHead;
		public Vector3			m_sPos;
		public float			m_Rol;
		public Vector3			m_sScale;
		public float			m_Visible;
		public float			m_Fov;
		public float			m_DofA;
		public float			m_DofZ;
	}

	//
	// 内部データ用
	//
	
	// オブジェクトの種類
	public enum eMAFOBJ {
		/// <summary>
		/// Declaration order gives the numeric kinds stored in the file, so inserting a member
		/// shifts every later value.
		/// </summary>
		eMAFOBJKIND_OBJ,
		eMAFOBJKIND_FCAM,
		eMAFOBJKIND_TCAM,
		eMAFOBJKIND_FLIG,
		eMAFOBJKIND_TLIG,
		eMAFOBJKIND_ALIG,
		_eMAFOBJKIND_SUU
	};

	// カメラ用リターン(2bytex2)
	private struct MAFRETURNHEAD {
		private ushort	m_KeyLen;		// リターンのキーの個数
		private ushort	m_Reserved;		// 空き
	}
	private struct MAFRETURNKEY {
		private ushort	m_Frame;			// キーのフレーム
		private ushort	m_Value;			// リターンが指すフレーム
	}

	// ファイル構成
	private struct MAFOFFSET {
		public uint m_Return;		// カメラリターンのキー配列へのオフセット
		/// <summary>
		/// Byte positions from the start of the file, one per object; Init sizes this array to
		/// m_ObjLen.
		/// </summary>
		public uint[] m_Object;		// オブジェクトテーブルへのオフセット
	}

	// 更新用バッファ
	public int m_stageNo;
	private MAFHEADER m_header;				// ヘッダー
	/// <summary>
	/// Update indexes this array directly by frame number, so key j is shown at frame j whatever
	/// its sHead.m_Frame holds, and its Length ends playback.
	/// </summary>
	private MAFOBJKEY_FC[] m_ObjKey;		// カメラキー
	/// <summary>
	/// Update reads only element 0, as a fixed offset added to every position.
	/// </summary>
	private MAFOBJKEY_FC[] m_ParentObjKey;	// カメラ親キー
	private MAFOBJKEY_O[] m_targetKey;		// ターゲットキー
	private bool m_play;

	// カメラの参照
	public Camera m_camera;

	// 内部情報
	private float m_frame;		// 現在のフレーム
	private float m_tmpFrame;	// RLが頭リセット用

	// ファイルオフセット
	private MAFOFFSET m_offsetTable;

	// カメラ情報
	private int m_cameraKeyNum;

	// ターゲット情報
	private float m_tmpTargetFrame;
	private int m_targetKeyNum;
	private Vector3 m_targetPos;
	private int m_cameraObjNo;
	/// <summary>
	/// Counts the FCAM keys read; after Init it equals that object's key count.
	/// </summary>
	private int m_objKeyCount; //!< 取得したカウント数


	private float m_cameraDefFov; //!< カメラの初期Fov

	private SoundControl m_soundData;

	// Use this for initialization
	void Start () {
		// Reset clears m_play first, Init loads the data, and only then is playback switched on.
		Reset();
		Init();
		this.m_play = true;
	}
	
	// モーションの再生フレームを0に戻す
	public void Reset(){
		this.m_frame	= 0.0f	;
		this.m_tmpFrame	= 0.0f	;
		this.m_tmpTargetFrame	= 0.0f	;
		this.m_play		= false	;
	}

	// Update is called once per frame
	void Update () {

		// 再生中ならフレームを進める
		if (m_play) {

			// The counters gain 30 per second here, but m_frame is overwritten just below from the
			// music time; only the two tmp counters keep the accumulated value.
			this.m_frame+=30f * Time.deltaTime ;
			this.m_tmpFrame	+= 30f * Time.deltaTime ;
			this.m_tmpTargetFrame += 30f * Time.deltaTime ;
		}

		// カメラのモーション更新
		switch( GameStateManager.g_LiveData.motionType ) {

		case 0: // 再生モード

			// Frame is the floor of music seconds times 30; for example, 2.5 s gives frame 75.
			this.m_frame = Mathf.Floor( SoundManager.Instance.GetMusicTime () * 30 );
			break ;
		default:
			if( 0f <this.m_soundData.m_time ) {
				// Other motion types loop every 1476 frames while SoundControl.m_time is positive;
				// for example, 50 s gives 1500 % 1476 = 24.
				this.m_frame = Mathf.Floor( SoundManager.Instance.GetMusicTime () * 30f ) % 1476f;
			}
			else {
				this.m_frame = 0f;
			}
			break ;

		}

		// Past the last key nothing is written, so the camera holds its last pose; this test runs
		// before the clamp, so negative frames pass it.
		if( this.m_ObjKey.Length <= this.m_frame ) {
			return ;
		}

		// フレーム進行
		if (m_frame < 0) {
			m_frame = 0;
		}

		// 位置更新
		m_camera.transform.localPosition = new Vector3 (-m_ObjKey [(int)m_frame].m_sPos.x / 100f
		                                               , ( m_ObjKey [(int)m_frame].m_sPos.y + m_ParentObjKey[ 0 ].m_sPos.z ) / 100f
		                                               , ( m_ObjKey [(int)m_frame].m_sPos.z - m_ParentObjKey[ 0 ].m_sPos.y ) / 100f );

		// 回転更新
		Quaternion rot = Quaternion.Euler (-m_ObjKey [(int)m_frame].m_sRot.x * 57.29578f, 180 - m_ObjKey [(int)m_frame].m_sRot.y * 57.29578f, m_ObjKey [(int)m_frame].m_sRot.z * 57.29578f);
		// Position keys are divided by 100, with x negated and the parent key's z and y added as
		// the y and z offsets. For example, key (100,200,300) with parent (0,50,400) gives
		// (-1,6,2.5). Rotation keys are radians turned into degrees by 57.29578 (180/π), with x
		// negated and y mirrored as 180 minus the angle.
		m_camera.transform.localRotation = rot;
		// The FOV key is also in radians; for example, 0.7854 becomes 45 degrees.
		m_camera.fieldOfView = m_ObjKey[(int)m_frame].m_Fov * 57.29578f;

	}

	// モーションの初期化
	public void Init(){
		// MAFファイルの構成
		// 
		// ・ヘッダー		(12byte)
		//		
		// ・オフセット表	(m_ObjLenに応じる)
		//		m_Return					(4byte)
		//		m_Object	[m_ObjLen個]	(4bytex	m_ObjLen)
		// 
		// ・カメラのリターン
		//		m_KeyLen					(2byte)
		//		m_Reserved					(2byte)
		//		リターンのキー配列	[m_KeyLen個]	(2byte x 2	m_KeyLen)
		// 
		// ・オブジェクトの情報
		//	オブジェクト情報の繰り返し
		//		・ヘッダー
		//		・キー配列
		//

		if ( GameStateManager.g_LiveData.SongNo != 0 ) {			// 選択された曲番号が0でない（0でないということは選択されている）
			
			// A SongNo of 0 keeps the m_stageNo set in the inspector.
			m_stageNo = GameStateManager.g_LiveData.SongNo;	// ステージ選択UIで選んだステージを
		}


		TextAsset ass = LiveAssetDownLoad.g_liveModelData.cameraData;		// 当該モーション

		// ファイルの先頭からヘッダーを埋める
		int size = Marshal.SizeOf(typeof(MAFHEADER));
		byte[] data = ass.bytes;
		// PtrToStructure needs a pointer, so the bytes are copied to unmanaged memory first; the
		// finally block frees it even if marshalling throws.
		IntPtr handle = Marshal.AllocHGlobal( size );
		try {
			Marshal.Copy(data, 0, handle, size);
			this.m_header	= (MAFHEADER)Marshal.PtrToStructure(handle, typeof(MAFHEADER));
		}
		finally {
			if (IntPtr.Zero != handle) {
				Marshal.FreeHGlobal(handle);
			}
		}

		// Found by the "sound_parent" tag; Update's looping branch reads its m_time.
		this.m_soundData = GameObject.FindGameObjectWithTag("sound_parent").GetComponent<SoundControl>();

		// オブジェクトのオフセットを取得
		size = Marshal.SizeOf (typeof(uint)) + Marshal.SizeOf (typeof(uint)) * this.m_header.m_ObjLen;
		int readPos =Marshal.SizeOf( typeof(MAFHEADER) );
		this.m_offsetTable = new MAFOFFSET();
		this.m_offsetTable.m_Object = new uint[ this.m_header.m_ObjLen ];
		handle = Marshal.AllocHGlobal( size );
		Marshal.Copy (data, readPos, handle , size);
		// The first uint is the return-key offset; object i's offset sits at byte 4 * (i + 1).
		m_offsetTable.m_Return = (uint)Marshal.ReadInt32( handle , 0);
		for( int i = 0 ; i < this.m_header.m_ObjLen ; ++i ) {
			this.m_offsetTable.m_Object[ i ] = (uint)Marshal.ReadInt32(handle, Marshal.SizeOf (typeof(uint)) + Marshal.SizeOf (typeof(uint)) * i );
		}
		Marshal.FreeHGlobal(handle);

		// ヘッダを見ながら、すべてのオブジェクトキーを読み込む
		for( int i = 0 ; i < this.m_header.m_ObjLen ; ++i ) {

			// オブジェクトのタイプを識別する
			//	-> オブジェクトヘッダー分だけ読み込む
			size = Marshal.SizeOf( typeof(MAFOBJHEAD) );
			handle = Marshal.AllocHGlobal( size );
			// Each object header is read at its own offset from the table, not at a position that
			// follows the previous object.
			Marshal.Copy( data , (int)this.m_offsetTable.m_Object[ i ] , handle , size );

			// オブジェクトヘッダー情報を構造体にして、種類、キーの個数を取得する
			MAFOBJHEAD head = (MAFOBJHEAD)Marshal.PtrToStructure( handle , typeof(MAFOBJHEAD) );
			Marshal.FreeHGlobal(handle);
			// Both branches overwrite m_cameraObjNo and m_cameraKeyNum, so after the loop those
			// fields describe the last matching object, and a later object of the same kind
			// replaces an earlier one's keys.
			if( head.m_Kind == (byte)eMAFOBJ.eMAFOBJKIND_OBJ ) {
				
				// カメラ
				this.m_cameraObjNo = i;
				this.m_cameraKeyNum = head.m_KeyLen;

				int keySize = Marshal.SizeOf( typeof(MAFOBJKEY_FC) );
				this.m_ParentObjKey = new MAFOBJKEY_FC[ this.m_cameraKeyNum ];
				for( int j = 0 ; j < this.m_cameraKeyNum ; ++j ) {
					// 各キーの情報を取得する
					handle = Marshal.AllocHGlobal( keySize );
					// Key j starts at the object's offset plus the object-header size plus j times
					// the key size.
					Marshal.Copy( data , (int)( this.m_offsetTable.m_Object[ this.m_cameraObjNo ] + Marshal.SizeOf( typeof(MAFOBJHEAD) ) + ( keySize * j ) ) , handle , keySize );
					this.m_ParentObjKey[ j ] = (MAFOBJKEY_FC)Marshal.PtrToStructure( handle , typeof(MAFOBJKEY_FC) );
					Marshal.FreeHGlobal(handle);
				}
			}
			else if( head.m_Kind == (byte)eMAFOBJ.eMAFOBJKIND_FCAM ) {

				// カメラの参照先
				this.m_cameraObjNo = i;
				this.m_cameraKeyNum = head.m_KeyLen;
				
				int keySize = Marshal.SizeOf( typeof(MAFOBJKEY_FC) );
				// Update needs at least one FCAM object, because it reads m_ObjKey.Length with no
				// null check.
				this.m_ObjKey = new MAFOBJKEY_FC[ this.m_cameraKeyNum ];
				this.m_objKeyCount = 0;
				for( int j = 0 ; j < this.m_cameraKeyNum ; ++j ) {
					// 各キーの情報を取得する
					handle = Marshal.AllocHGlobal( keySize );
					Marshal.Copy( data , (int)( this.m_offsetTable.m_Object[ this.m_cameraObjNo ] + Marshal.SizeOf( typeof(MAFOBJHEAD) ) + ( keySize * j ) ) , handle , keySize );
					this.m_ObjKey[ j ] = (MAFOBJKEY_FC)Marshal.PtrToStructure( handle , typeof(MAFOBJKEY_FC) );
					Marshal.FreeHGlobal(handle);
					this.m_objKeyCount++;
				}
				
			}
		}

	}


	/// <summary>
	/// Holds only until the next Update, which always reassigns m_frame from the music time.
	/// </summary>
	public void SetFrame( int frame ) {
		this.m_frame = frame;
	}

	public void SetCamera( UnityEngine.Camera camera ) {
		this.m_camera = camera; 
	}

	public float GetNowFrame() {
		return this.m_frame;
	}

	public bool IsPlay() {
		return this.m_play;
	}

	/// <summary>
	/// m_play only gates the accumulation at the top of Update; the displayed frame follows the
	/// music time either way.
	/// </summary>
	public void Play() {
		this.m_play = true;
	}

}
