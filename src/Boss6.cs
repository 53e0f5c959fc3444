/*
 * Runs the boss 6 fight. A looping timeline of Boss6Event entries picks one attack mode at a time:
 * boulder dash, one of three laser patterns, one of three centre turrets, or idle. Each mode
 * switches the turret groups and animator bools. Generators come in groups under GenPlane; when a
 * group is cleared, the centre turns 120 degrees and the next group becomes active. The health bar
 * shows the remaining health of the child NPCs other than the boss's own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Boss6 : MonoBehaviour {
	public List<Boss6Event> TimeLine;
	public GameObject ArtOfDie;
	public Animator Anim;
	public GameObject BolderDush;
	public GameObject CenterTurrets;
	public GameObject LaserTurrets;
	public GameObject RotationCenter;
	public GameObject RotationMiddle;
	public GameObject[] GenPlane;
	private int GenPlaneIdx = 0;

	//Distance of move 4dash attak
	public float DownSpeed = 1;
	public float UpSpeed = 2;
	public float DownDistance = 10;
	//Angle Speed
	public float CenterAngleSpeed = 60;

	List<GameObject> _activeNPC;
	NPCRemote[] _npcRemote;
	float CenterAngle = 0;
	//timer
	private float _time;
	//Current action, index List
	private int _TekIdAction = 0;
	//Массив турелей нападения в центре
	Turret[] _CTurret;
	NPCControl[] _npc;
	//HP
    private float _fullHealth = 0;
    private float _health;
    private Image _HP = null;
	private NPCControl Boss_npc;
	/// <summary>
	/// Subscribed to every child NPC, but only the active group is in the list, so other deaths
	/// change nothing. When the group empties, the next plane is loaded and the index wraps, e.g.
	/// with 3 planes it goes 0, 1, 2, 0.
	/// </summary>
	void NPCDie(GameObject npc) {
		_activeNPC.Remove(npc);
		if(_activeNPC.Count == 0) {
			StartCoroutine(RotateGen());
			GenPlaneIdx++;
			if(GenPlaneIdx == GenPlane.Length) {
				GenPlaneIdx = 0;
			}
			GetActivGenerators();
		}
	}

	private IEnumerator RotateGen() {
		// Duration of a 120 degree turn; at the default 60 degrees per second this is 2 seconds.
		float fullTime = 120f / CenterAngleSpeed;
		float tm = 0f;
		float sa = CenterAngle;
		while(fullTime > tm) {
			tm += Time.deltaTime;
			CenterAngle += CenterAngleSpeed * Time.deltaTime;
			yield return null;
		}
		// The last frame usually overshoots, so the angle is snapped to exactly 120 past the
		// start.
		CenterAngle = sa + 120;
		yield return null;
	}

	/// <summary>
	/// Runs after Update and adds CenterAngle to the current local X angle of RotationCenter and
	/// the Z angle of RotationMiddle.
	/// </summary>
	public void LateUpdate() {
		Vector3 c = RotationCenter.transform.localRotation.eulerAngles;
		c.x += CenterAngle;
		RotationCenter.transform.localRotation = Quaternion.Euler(c);

		c = RotationMiddle.transform.localRotation.eulerAngles;
		c.z += CenterAngle;
		RotationMiddle.transform.localRotation = Quaternion.Euler(c);
	}

	/// <summary>
	/// Appends the current plane's NPCs, then shows each NPCRemote only if its NPC is active;
	/// remotes without an NPC are left unchanged.
	/// </summary>
	void GetActivGenerators() {
		var npc = GenPlane[GenPlaneIdx].GetComponentsInChildren<NPCControl>();
		foreach(var n in npc) {
			_activeNPC.Add(n.gameObject);
		}
		foreach(var r in _npcRemote) {
			if(r.NPC) {
				r.gameObject.SetActive(_activeNPC.Contains(r.NPC.gameObject));
			}
		}
	}

	void Start() {
		GameGUI.Instance.StageMusic.Stop();
		BolderDush.SetActive(false);
		CenterTurrets.SetActive(false);
		LaserTurrets.SetActive(false);
		_CTurret = CenterTurrets.GetComponents<Turret>();
		_npc = GetComponentsInChildren<NPCControl>();
		_npcRemote = GetComponentsInChildren<NPCRemote>();
		_activeNPC = new List<GameObject>();
		// Needs _npcRemote and _activeNPC, which are set just above.
		GetActivGenerators();
		foreach(var n in _npc) {
			n.isBoss = true;
            // _fullHealth sums every child NPC but the boss's own, as the bar in Update does.
            if (n != GetComponent<NPCControl>()) _fullHealth += n.Health;
			n.OnDie += NPCDie;
		}

        _health = _fullHealth;
        //Показываем хп
        _HP = GameGUI.Instance.UI_BossHP;
        _HP.rectTransform.parent.parent.gameObject.SetActive(true);
        _HP.fillAmount = 1;
        Boss_npc = GetComponent<NPCControl>();
    }

	private void Update() {
		_time += Time.deltaTime;
		//Есть ли хотябы 1 событие в списке
		if(TimeLine.Count > 0) {
			//Если прошло время дейчтвия то идем на следущие действие
			if(TimeLine[_TekIdAction].Timer <= _time) {
				// GoAction resets _time, so Timer is a delay after the previous action. With
				// Timers 3 and 5, the first action fires at 3 s and the second 5 s later, then the
				// list loops. At most one action runs per frame.
				GoAction(TimeLine[_TekIdAction]);
				//Увеличиняем номер действия
				_TekIdAction++;
				if(_TekIdAction == TimeLine.Count) {
					_TekIdAction = 0;
				}
			}
		}
        _health = 0;
        foreach (var n in _npc)
        {
            if (n != Boss_npc) // Boss HP not added 
            {
                // Negative health counts as 0, e.g. a total of 100 with remaining -10 and 30 gives
                // a fill of 0.3.
                _health += Mathf.Max(n.Health, 0);
            }
        }
        _health = Mathf.Max(_health, 0);
        _HP.fillAmount = _health / _fullHealth;
        if (_health <= 0)
        {
            StartCoroutine(Die());
        }
    }

    private IEnumerator Die()
    {
        if (!StageEnviroment.Lose)
        {
            StageEnviroment.Win = true;
        }
        StageEnviroment.KillBoss = 1;
        _HP.rectTransform.parent.parent.gameObject.SetActive(false);
        if (ArtOfDie)
        {
            Instantiate(ArtOfDie);
        }
        // Destroy takes effect at the end of the frame, so the damage below still reaches the
        // boss's own NPC.
        Destroy(gameObject);
        Boss_npc.DoDamage(new DmgPar(1000, Vector3.up * 100));
        yield return null;
    }

    IEnumerator LaserAttak(int idx) {
		BolderDush.SetActive(false);
		CenterTurrets.SetActive(false);
		LaserTurrets.SetActive(true);
		//сбросить все анимации и запустить анимацию лазера
		Anim.SetBool("RockAttack", false);
		Anim.SetBool("AssAttack", false);
		Anim.SetBool("HandAttack", true);
		var tControll = LaserTurrets.GetComponents<TurretControl>();
		foreach(var t in tControll) {
			// Every TurretControl in the laser group gets the same pattern index.
			t.StartControl(idx);
		}
		yield return null;
	}

	IEnumerator BolderAttak() {
		Anim.SetBool("RockAttack", true);
		Anim.SetBool("AssAttack", false);
		Anim.SetBool("HandAttack", false);
		BolderDush.SetActive(true);
		CenterTurrets.SetActive(false);
		LaserTurrets.SetActive(false);
		float dist = 0;
		// Moves along local forward by exactly DownDistance, then back at UpSpeed. The last step
		// is trimmed, e.g. a step ending at 10.02 of 10 is cut by 0.02.
		while(dist < DownDistance) {
			float len = Time.deltaTime * DownSpeed;
			dist += len;
			if(dist > DownDistance) {
				len -= dist - DownDistance;
				dist = DownDistance;
			}
			transform.Translate(Vector3.forward * len);
			yield return null;
		}
		dist = 0;
		while(dist < DownDistance) {
			float len = Time.deltaTime * UpSpeed;
			dist += len;
			if(dist > DownDistance) {
				len -= dist - DownDistance;
				dist = DownDistance;
			}
			transform.Translate(Vector3.back * len);
			yield return null;
		}
		BolderDush.SetActive(false);
		Anim.SetBool("RockAttack", false);
	}

	IEnumerator CenterAttak(int idx) {
		//откл все турели
		foreach(var t in _CTurret) {
			t.enabled = false;
		}
		Anim.SetBool("RockAttack", false);
		Anim.SetBool("AssAttack", true);
		Anim.SetBool("HandAttack", false);
		BolderDush.SetActive(false);
		CenterTurrets.SetActive(true);
		LaserTurrets.SetActive(false);
		//вкл определн пушку
		_CTurret[idx].enabled = true;
		yield return null;
	}

	IEnumerator Idle() {
		BolderDush.SetActive(false);
		CenterTurrets.SetActive(false);
		LaserTurrets.SetActive(false);
		Anim.SetBool("RockAttack", false); //конец атаки с 4 дей
		Anim.SetBool("AssAttack", false); //конец 1 действ
		Anim.SetBool("HandAttack", false); //конец 2-4 дейст
		yield return null;
	}
	//Событие дня босса
	private void GoAction(Boss6Event act) {
		//В зависимости от типа действия
		switch(act.Action) {
		//4 башки
		case Boss6Action.BolderDash:
			StartCoroutine(BolderAttak());
			break;
		//4 глаза
		case Boss6Action.Laser1:
			StartCoroutine(LaserAttak(0));
			break;
		case Boss6Action.Laser2:
			StartCoroutine(LaserAttak(1));
			break;
		case Boss6Action.Laser3:
			StartCoroutine(LaserAttak(2));
			break;
		//2 мода в центре, пушка
		case Boss6Action.Center1:
			StartCoroutine(CenterAttak(0));
			break;
		case Boss6Action.Center2:
			StartCoroutine(CenterAttak(1));
			break;
		case Boss6Action.Center3:
			StartCoroutine(CenterAttak(2));
			break;
		//покой
		case Boss6Action.Idle:
			StartCoroutine(Idle());
			break;
		}
		// Every action, idle included, restarts the timer for the next event.
		_time = 0;
	}
}

[System.Serializable]
public class Boss6Event
{
	public Boss6Action Action;
	/// <summary>
	/// Seconds to wait after the previous action before this one runs.
	/// </summary>
	public float Timer;
}
