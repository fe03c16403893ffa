/*
 * Shows the particle burst for a judged note. Init activates the effect, keeps only the burst
 * matching the judgement (the l_ variant for a long-tap end), restarts it and orients it by icon
 * direction. Update deactivates the object 3 seconds after the last Reset. Reset puts it at a
 * fixed spot, mirrored in x for position type 1.
 */
using UnityEngine;

public class JudgeParticleEffectControl : MonoBehaviour
{
	public GameObject excellentObj;
	public GameObject greatObj;
	public GameObject goodObj;
	public GameObject l_excellentObj;
	public GameObject l_greatObj;
	public GameObject l_goodObj;
	private float m_time;
	private float m_positionType;
	private void Start()
	{
		this.Reset();
	}
	private void Reset()
	{
		// The spot is the same every time; type 1 gets the negated x.
		base.transform.localPosition = new Vector3(101f, 99f, 0f);
		if (this.m_positionType == 1f)
		{
			base.transform.localPosition = new Vector3(-base.transform.localPosition.x, base.transform.localPosition.y, base.transform.localPosition.z);
		}
		this.m_time = 0f;
	}
	private void Update()
	{
		this.m_time += Time.deltaTime;
		// The timer restarts in Reset, so each Init gives a fresh 3 seconds.
		if (3f < this.m_time)
		{
			base.gameObject.SetActive(false);
		}
	}
	public void Init(RhythmDefine.eJUDGETYPE judghType, int positionType, RhythmDefine.eTAPICONTYPE icomType)
	{
		// All six bursts are activated first so the chosen one is sure to be on; the branch below
		// then hides the rest.
		base.gameObject.SetActive(true);
		this.excellentObj.SetActive(true);
		this.greatObj.gameObject.SetActive(true);
		this.goodObj.gameObject.SetActive(true);
		this.l_excellentObj.SetActive(true);
		this.l_greatObj.gameObject.SetActive(true);
		this.l_goodObj.gameObject.SetActive(true);
		this.m_positionType = (float)positionType;
		this.Reset();
		if (judghType == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_EXCELLENT)
		{
			if (icomType == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END)
			{
				this.excellentObj.SetActive(false);
				// Clear before Play drops any particles left from the previous judgement.
				this.l_excellentObj.GetComponent<ParticleSystem>().Clear();
				this.l_excellentObj.GetComponent<ParticleSystem>().Play();
			}
			else
			{
				this.l_excellentObj.SetActive(false);
				this.excellentObj.GetComponent<ParticleSystem>().Clear();
				this.excellentObj.GetComponent<ParticleSystem>().Play();
			}
			this.greatObj.gameObject.SetActive(false);
			this.goodObj.gameObject.SetActive(false);
			this.l_greatObj.gameObject.SetActive(false);
			this.l_goodObj.gameObject.SetActive(false);
			// Every particle currently alive in excellentObj is recoloured blue; both ends of the
			// Lerp are blue, so the lifetime ratio has no effect.
			ParticleSystem component = this.excellentObj.GetComponent<ParticleSystem>();
			ParticleSystem.Particle[] array = new ParticleSystem.Particle[component.particleCount];
			component.GetParticles(array);
			for (int i = 0; i < array.Length; i++)
			{
				float num = array[i].lifetime / array[i].startLifetime;
				array[i].color = Color.Lerp(Color.blue, Color.blue, num);
			}
			component.SetParticles(array, component.particleCount);
		}
		else if (judghType == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GREAT)
		{
			if (icomType == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END)
			{
				this.greatObj.SetActive(false);
				this.l_greatObj.GetComponent<ParticleSystem>().Clear();
				this.l_greatObj.GetComponent<ParticleSystem>().Play();
			}
			else
			{
				this.l_greatObj.SetActive(false);
				this.greatObj.GetComponent<ParticleSystem>().Clear();
				this.greatObj.GetComponent<ParticleSystem>().Play();
			}
			this.excellentObj.gameObject.SetActive(false);
			this.goodObj.gameObject.SetActive(false);
			this.l_excellentObj.gameObject.SetActive(false);
			this.l_goodObj.gameObject.SetActive(false);
		}
		else if (judghType == RhythmDefine.eJUDGETYPE.e_JUDGE_TYPE_GOOD)
		{
			if (icomType == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END)
			{
				this.goodObj.SetActive(false);
				this.l_goodObj.GetComponent<ParticleSystem>().Clear();
				this.l_goodObj.GetComponent<ParticleSystem>().Play();
			}
			else
			{
				this.l_goodObj.SetActive(false);
				this.goodObj.GetComponent<ParticleSystem>().Clear();
				this.goodObj.GetComponent<ParticleSystem>().Play();
			}
			this.excellentObj.gameObject.SetActive(false);
			this.greatObj.gameObject.SetActive(false);
			this.l_excellentObj.gameObject.SetActive(false);
			this.l_greatObj.gameObject.SetActive(false);
		}
		else
		{
			// Any other judgement hides the whole effect; the rotation below still runs.
			base.gameObject.SetActive(false);
		}
		// Up, left and right icons turn the effect 90° about x or y; every other type resets the
		// rotation.
		switch (icomType)
		{
		case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_UP:
			base.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
			break;
		case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LEFT:
			base.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
			break;
		case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_RIGHT:
			base.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
			break;
		default:
			base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			break;
		}
	}
}
