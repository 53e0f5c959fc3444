using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Drives the boss from two lists: TimeLine loops by time, HealthLine fires once per entry as
/// health drops. Hits during a knockout throw coins from the last contact point.
/// </summary>
[AddComponentMenu("Game/Boss3")]
public class Boss3 : MonoBehaviour
{
	/// <summary>
	/// The time line. Время и действия для боя
	/// </summary>
	public List<Boss3Event> TimeLine;
	/// <summary>
	/// The health line.
	/// </summary>
	public List<Boss3Event> HealthLine;
	/// <summary>
	/// The dmg list. Список объеков на которые влияют попадания
	/// </summary>
	public List<GameObject> DmgList;
	/// <summary>
	/// The meshes of DmgList, hit during a knockout. Список мешей
	/// </summary>
	private List<MeshRenderer> _dmgMrList;
	/// <summary>
	/// The left cheeks.
	/// </summary>
	public GameObject LeftCheeks;
	/// <summary>
	/// The right cheeks.
	/// </summary>
	public GameObject RightCheeks;
	/// <summary>
	/// The left ear.
	/// </summary>
	public GameObject LeftEar;
	/// <summary>
	/// The right ear.
	/// </summary>
	public GameObject RightEar;
	/// <summary>
	/// The spark.
	/// </summary>
	public GameObject Spark;
	//Время искры - sparkTime
	private float _st = 0;

	//Звуки
	public PlaySound PunchSound;
	public PlaySound PunchUpSound;
	public PlaySound KnockOutSound;
	public PlaySound KnockInSound;

	//HP
	private Image _HP = null;
	//NCP
	private NPCControl _npc;
	private float _health;
	//Время
	private float _time = 0;
	//Аниматор
	private Animator _anim;
	//Текущее действие, массив List
	private int _TekIdAction = 0;
	//Текущая анимация рук
	private string _TekArmAnim = string.Empty;
	//Список объеков, на которые влияют попадания
	private List<MeshRenderer> _npcMrList;
	//Отключен ли
	private bool _KnokOut = false;
	//Последнее значение жизни
	private float _lastHealth;

	//Время удара
	public float SparkTime = 0.2f;
	//Сила с которой выдергиваем монеты.
	public float Force = 5.0f;
	//Замедлитель.
	/// <summary>
	/// The drag.
	/// </summary>
	public float Drag = 1.5f;
	//Скорость монет минимальная.
	/// <summary>
	/// The minimum speed.
	/// </summary>
	public float MinSpeed = 5;
	//Скорость монет максимальная.
	/// <summary>
	/// The max speed.
	/// </summary>
	public float MaxSpeed = 10;
	//Время между ударами
	private float _tPunch = 0;
	/// <summary>
	/// Minimum gap in seconds between punch starts; a punch event arriving sooner than this after
	/// the last is ignored.
	/// </summary>
	private float _dtPunch = 2.2f;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		GameGUI.Instance.StageMusic.Stop();
		//Формирование списка объектов
		_dmgMrList = new List<MeshRenderer>();
		// With an empty DmgList the first MeshRenderer found under this object is the only
		// knockout target.
		if(DmgList.Count == 0) {
			//Если вручную ничего не ввели добавляем объект с этого скрипта
			_dmgMrList.Add(GetComponentInChildren<MeshRenderer>());
		}else {
			//иначе добавляем то что нам ввели вручную.
			foreach(GameObject go in DmgList) {
				_dmgMrList.Add(go.GetComponent<MeshRenderer>());
			}
		}
		//Начинаем бой
		_KnokOut = false;
		_TekIdAction = 0;
		_TekArmAnim = string.Empty;
		_time = 0;
		//Получаем Аниматор
		_anim = gameObject.GetComponent<Animator>();
		//Получаем контроль npc и вешаем событие при уничтожении.
		_npc = gameObject.GetComponent<NPCControl>();
		// NPCDie must be attached here, since it hides the health bar and sets the win flags when
		// the boss dies.
		_npc.OnDie += NPCDie;
		_npc.isBoss = true;
		//Показываем хп
		_HP = GameGUI.Instance.UI_BossHP;
		_HP.rectTransform.parent.parent.gameObject.SetActive(true);
		_HP.fillAmount = 1;
		_health = _npc.Health;
		_lastHealth = _health;
		// Keeps the NPC's own renderer list so KnockIn can restore it after KnockOut swaps in
		// _dmgMrList.
		_npcMrList = _npc.mrList;
		//Отключаем вообще все объекты от атаки
		if(LeftCheeks) {
			LeftCheeks.SetActive(false);
		}
		if(RightCheeks) {
			RightCheeks.SetActive(false);
		}
		if(LeftEar) {
			LeftEar.SetActive(false);
		}
		if(RightEar) {
			RightEar.SetActive(false);
		}
	}

	public void NPCDie(GameObject go) {
		_HP.fillAmount = 0;
		if(!StageEnviroment.Lose) {
			StageEnviroment.Win = true;
		}
		StageEnviroment.KillBoss = 1;
		_HP.rectTransform.parent.parent.gameObject.SetActive(false);
	}

	//Устройство для атаки
	//Ученый подставляет уши или щеки
	private void Ears() {
		//Звезды Х
		StartCoroutine(Shooting(LeftEar));
		StartCoroutine(Shooting(RightEar));
	}

	private void Cheeks() {
		// Fires the cheek turret on the side away from the ship: the left one when the boss is
		// left of the player.
		if(transform.position.x < ShipContol.Instance.transform.position.x) {
			StartCoroutine(Shooting(LeftCheeks));
		}else {
			StartCoroutine(Shooting(RightCheeks));
		}
	}

	/// <summary>
	/// A turret with TimeForShooting of zero or less is left active and never turned off here.
	/// </summary>
	private IEnumerator Shooting(GameObject turret) {
		if(turret != null) {
			turret.SetActive(true);
			Turret tr = turret.GetComponent<Turret>();
			tr.Start();
			if(tr.TimeForShooting > 0) {
				yield return new WaitForSeconds(tr.TimeForShooting);
				turret.SetActive(false);
			}
		}
		yield return null;
	}

	//Атака руками 
	private void Punch() {
		if(_tPunch < _dtPunch) {
			return;
		}
		_tPunch = 0;
		//ставим звук
		if(PunchSound) {
			PunchSound.Play();
		}
		if(transform.position.x > ShipContol.Instance.transform.position.x) {
			_TekArmAnim = "AttackLeftHand";
		}else {
			_TekArmAnim = "AttackRightHand";
		}
		_anim.SetBool(_TekArmAnim, true);
	}

	//Атака любой рукой с целью в сторону игрока
	private void AimPunch() {
		if(_tPunch < _dtPunch) {
			return;
		}
		_tPunch = 0;
		//ставим звук
		if(PunchSound) {
			PunchSound.Play();
		}
		// Within 1.5 units on x the centre attack is used, so a player straight ahead is hit by
		// both hands.
		if(Mathf.Abs(transform.position.x - ShipContol.Instance.transform.position.x) <= 1.5f) {
			_TekArmAnim = "AttackCentre";
		}else if(transform.position.x > ShipContol.Instance.transform.position.x) {
			_TekArmAnim = "AttackLeftHand";
		}else {
			_TekArmAnim = "AttackRightHand";
		}
		_anim.SetBool(_TekArmAnim, true);
	}

	//Отключение атаки любой рукой
	private void PunchUp() {
		//ставим звук
		if(PunchUpSound) {
			PunchUpSound.Play();
		}
		// Clears the arm chosen by the last Punch or AimPunch; after a MidPunch this leaves
		// "AttackCentre" set.
		_anim.SetBool(_TekArmAnim, false);
		_TekArmAnim = string.Empty;
	}

	//Атака двумя руками
	private void MidPunch() {
		if(_tPunch < _dtPunch) {
			return;
		}
		_tPunch = 0;
		//ставим звук
		if(PunchSound) {
			PunchSound.Play();
		}
		_anim.SetBool("AttackCentre", true);
	}

	//Отключение атаки двумя руками
	private void MidPunchUp() {
		//ставим звук
		if(PunchUpSound) {
			PunchUpSound.Play();
		}
		_anim.SetBool("AttackCentre", false);
	}

	//Нокаут;)
	private void KnockOut() {
		//ставим звук
		if(KnockOutSound) {
			KnockOutSound.Play();
		}
		_anim.SetBool("Damaged", true);
		StartCoroutine(SetDmglist(_dmgMrList));
		_KnokOut = true;
	}

	//Выход из нокаута
	private void KnockIn() {
		//ставим звук
		if(KnockInSound) {
			KnockInSound.Play();
		}
		_anim.SetBool("Damaged", false);
		// Knocking out swaps the damage list to _dmgMrList and back to _npcMrList, so the two calls
		// must alternate.
		StartCoroutine(SetDmglist(_npcMrList));
		_KnokOut = false;
	}

	//Изменение списка объектов для атаки в нокауте
	private IEnumerator SetDmglist(List<MeshRenderer> lst) {
		// isChangeMat is held true for the whole swap and the list is replaced only once no splash
		// is running, so a hit flash does not land on the wrong meshes.
		_npc.isChangeMat = true;
		while(_npc.isSplash) {
			yield return null;
		}
		_npc.mrList = lst;
		yield return null;
		_npc.isChangeMat = false;

	}

	private IEnumerator SetAnim(string nm) {
		_anim.SetBool(nm, true);
		yield return null;
		_anim.SetBool(nm, false);
	}

	void Update() {
		// _health is the starting health, so the bar goes from 1 to 0; at 300 of 600 it shows 0.5.
		_HP.fillAmount = _npc.Health / _health;
		_time += Time.deltaTime;
		_tPunch += Time.deltaTime;
		//Есть ли хотябы 1 событие в списке
		if(TimeLine.Count > 0 && !_KnokOut) {
			//Если прошло время дейчтвия то идем на следущие действие
			if(TimeLine[_TekIdAction].Timer <= _time) {
				GoAction(TimeLine[_TekIdAction]);
				//Увеличиваем номер действия
				_TekIdAction++;
				// The timeline wraps to its first entry and repeats until the boss dies.
				if(_TekIdAction == TimeLine.Count) {
					_TekIdAction = 0;
				}
			}
		}
		//Если есть события в HealthLine, то проверяем есть хоть 1 и идем в нокаут
		if(HealthLine.Count > 0 && HealthLine[0].Timer >= _npc.Health) {
			GoAction(HealthLine[0]);
			HealthLine.Remove(HealthLine[0]);
		}
		_st += Time.deltaTime;
		//Если в нокауте и отякипись то расскидываем монеты вокруг
		if(_KnokOut && _lastHealth != _npc.Health && SparkTime <= _st) {
			//переинициализируем время искры
			_st = 0;
			if(Spark) {
				//Создаем объект с монетами
				GameObject go = Instantiate(Spark, _npc.LastHit.contacts[0].point, Quaternion.identity);
				//Берем с него скрипт
				CoinBonus c = go.GetComponent<CoinBonus>();
				//Если получили
				if(c) {
					//С какой силай расскидывать
					c.Velosity = -_npc.LastHit.contacts[0].normal;
					// Coins fly against the hit normal, flattened to the horizontal plane, with a
					// random speed from MinSpeed to MaxSpeed.
					c.Velosity.y = 0;
					c.Drag = Drag;
					c.Force = Force;
					c.Velosity *= Random.Range(MinSpeed, MaxSpeed);
				}
			}
		}
		_lastHealth = _npc.Health;
	}
	//Событие дня босса
	private void GoAction(Boss3Event act) {
		//В зависимости от типа действия
		switch(act.Action) {
		//Уши
		case Boss3Action.Ears:
			Ears();
			break;
		//щеки
		case Boss3Action.Cheeks:
			Cheeks();
			break;
		//лапы
		case Boss3Action.Punch:
			Punch();
			break;
		//убрать лапы
		case Boss3Action.PunchUp:
			PunchUp();
			break;
		//2 лапы
		case Boss3Action.MidPunch:
			MidPunch();
			break;
		//убрать 2 лапы
		case Boss3Action.MidPunchUp:
			MidPunchUp();
			break;
		//нокаут
		case Boss3Action.KnockOut:
			KnockOut();
			break;
		//выход из нокаута
		case Boss3Action.KnockIn:
			KnockIn();
			break;
		//прицельная атака
		case Boss3Action.AimPunch:
			AimPunch();
			break;
		}
		//Если не из нокаута выходим - сбрасываем время
		if(act.Action != Boss3Action.KnockIn) {
			// KnockIn keeps _time so the timeline delay counts from the last other action.
			_time = 0;
		}
	}

	private void OnDestroy() {
		if(GameGUI.Instance) {
			GameGUI.Instance.UI_BossHP.fillAmount = 0;
		}
	}
}

[System.Serializable]
public class Boss3Event
{
	public Boss3Action Action;
	public float Timer;
}
