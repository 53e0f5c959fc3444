using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lasers and top turrets fire until every generator is destroyed. The health bar shows the
/// generators' summed health.
/// </summary>
public class Boss5 : MonoBehaviour
{
	public GameObject pointer;
	public GameObject TopTurrets;
	//Лучи начинаются когда ниже этого угла
	public float MinSectorTurretFire = -45;
	//Лучи выходят когда выше этого угла
	public float MaxSectorTurretFire = 45;
	//Длежуринные турелли
	//С корутины
	[HideInInspector]
	public static bool isLaunched = false;
	/// <summary>
	/// Every child NPC is kept here, and Update turns their colliders back on when the fight
	/// starts.
	/// </summary>
	List<GameObject> _npcList;
	//Стреляющие турели
	public Turret[] _turrets = null;
	//Верхние поворотные турели
	public GameObject[] _TopTurrets = null;
	public GameObject[] SelfActivateTurret = null;
	public GameObject FontainCoins;
	public GameObject Finish;
	//Градус на радиан лучей
	private float _MinTg;
	private float _MaxTg;
	//timer
	private float _time;
	//количество генираторов
	private int GenCount = 0;
	public float RotationStartSpeed = 10;
    [HideInInspector]
	public float _RSpeed = 0;
	public float RotationTime = 10;
	public float RotationDelay = 10;
	public float AddRotationSpeedOnDie = 10;
	private bool AntiClock = false;
	public float SpeedForRun = 90;
	// How long the boss's entrance lasts before the fight is launched.
	public float LaunchDelay = 3;
	public PlaySound BlastSound;
	public PlaySound LaserSound;
	private Animator anim;
	//HP
	private Image _HP = null;
	private float _health;
	private List<NPCControl> GenNPC;
	public void Start() {
		GameGUI.Instance.StageMusic.Stop();
		isLaunched = false;
		StartCoroutine(Launch());
		
		//HP
		_HP = GameGUI.Instance.UI_BossHP;
		_HP.fillAmount = 1;
		_health = 0;
		
		anim = GetComponent<Animator>();
		_RSpeed = RotationStartSpeed;
		foreach(var t in _turrets) {
			//Отключаем сами турели его включит лучи и будет работать
			t.enabled = false;
		}
		foreach(var t in SelfActivateTurret) {
			t.SetActive(false);
		}
		foreach(var t in _TopTurrets) {
			//Тип их лучей как у пушки Босса 5
			Turret tu = t.GetComponent<Turret>();
			tu.BurstSound = LaserSound;
		}
		//Преобразуем углы в радианы
		_MinTg = Mathf.Tan(MinSectorTurretFire * Mathf.Deg2Rad);
		_MaxTg = Mathf.Tan(MaxSectorTurretFire * Mathf.Deg2Rad);
		GenCount = 0;
		NPCControl[] npc = GetComponentsInChildren <NPCControl>();
		GenNPC = new List<NPCControl>();
		_npcList = new List<GameObject>();
		foreach(var n in npc) {
			n.isBoss = true;
			_npcList.Add(n.gameObject);
			n.OnDie += NPCDie;
			//Является ли NPC генератором энергии
			if(n.gameObject.name.StartsWith("Generator")) {
				//если да  то добавляем количество генераторов
				GenCount++;
				n.OnDie += GenDie;
				// Generator colliders are disabled until isLaunched, so they cannot be hit before
				// the fight begins.
				n.gameObject.GetComponent<ObjectSliderFromCameraToCamera>().GO.GetComponent<Collider>().enabled = false;
				//Количество жизни
				_health += n.Health;
				//Добавление генератора
				GenNPC.Add(n);
			}
		}
		// Detaching the pointer's grandparent keeps aiming unaffected by the boss's own movement.
		pointer.transform.parent.transform.parent = null;
	}
	private IEnumerator Launch() {
		yield return new WaitForSeconds(LaunchDelay);
		isLaunched = true;
	}
	//Вызывается когда был убит npc например генератор
	private void NPCDie(GameObject npc) {
		_npcList.Remove(npc);
		if(_npcList.Count == 0) {
		}
	}

	IEnumerator gameover() {
		//reset UI_ShowDialog enabled checkbox from previous quests
		UI_ShowDialog.NotShow = false;

        if (!StageEnviroment.Lose)
        {
            StageEnviroment.Win = true;
        }
		StageEnviroment.KillBoss = 1;
		_HP.rectTransform.parent.parent.gameObject.SetActive(false);
		yield return new WaitForUnscaledSeconds(1);
		FontainCoins.SetActive(true);
		while(FontainCoins) {
			yield return null;
		}
		FontainOfCoins.isWork = true;
		ShowDialog sd = gameObject.AddComponent<ShowDialog>();
		sd.ReplicaId = "d18";
		while(sd) {
			yield return null;
		}
		yield return new WaitForSeconds(2);
		UI_ShowDialog.IsShow = false;
		FontainOfCoins.isWork = false;
		Instantiate(Finish);
	}
	//Вызавется генератор при разрушении
	private void GenDie(GameObject npc) {
		//Оптимизируем запрос коллайдера в корутине
		var col = npc.gameObject.GetComponent<ObjectSliderFromCameraToCamera>().GO.GetComponent<Collider>();
		// OnDie can fire more than once for a generator; the disabled collider marks it as already
		// counted.
		if(!col.enabled) {
			//Множественные вызовы эвентов OnDie
			return;
		}
		col.enabled = false;
		//Уменьшаем кол-во генераторов
		GenCount--;
		//Если количество равно то
		if(GenCount == 0) {
			isLaunched = false;
			// Re-queried so that every turret child, including ones not in the inspector array, is
			// shut off.
			_turrets = GetComponentsInChildren<Turret>();
			foreach(Turret t in _turrets) {
				t.gameObject.SetActive(false);
			}
			anim.SetBool("LaserShoot", false);
			anim.SetBool("Death", true);
			BlastSound.Play();
			LaserSound.Stop();
            StartCoroutine(gameover());
		}
	}
	//Отключение турелей
	bool GenOff = true;
	void Update() {
		if(!isLaunched) {
			return;
		}
		_HP.rectTransform.parent.parent.gameObject.SetActive(true);
		// One-time fight start: enable NPC colliders and the self-activating turrets.
		if(GenOff) {
			foreach(var n in _npcList) {
				n.GetComponent<ObjectSliderFromCameraToCamera>().GO.GetComponent<Collider>().enabled = true;
			}
			GenOff = false;
			foreach(var s in SelfActivateTurret) {
				s.SetActive(true);
			}
		}
		pointer.transform.LookAt(CameraSlider.Instance.transform);
		//Есть ли цель для каждой пушки
		foreach(var t in _turrets) {
			if(t == null) {
				continue;
			}
			Vector3 v = pointer.transform.InverseTransformPoint(t.transform.position);
			//Зачем на check от угла - от точки прицела до позиции объекта - найден прямоугольный треугольник (прямоугольная декартовая СК), нужно взять отношение координат - тангенс, сравнить с допустимым. Не надо тратить ресурс на вычисление и использование прицела
			float check = v.x / v.z;
			if(_MinTg < check && check < _MaxTg && v.z > 0) {
				//Если точка в области поражения то включаем огонь
				t.enabled = true;
			}else {
				t.enabled = false;
			}
		}
		_time += Time.deltaTime;
		// _time is reset every frame while Rotate runs, so a new rotation starts RotationDelay
		// after the previous one ends.
		if(_time >= RotationDelay && GenCount > 0) {
			StartCoroutine(Rotate());
		}
		//Если проверить здоровье генератора в 
		//DoDamage , то будем каждый раз запрашивать
		float genhp = 0;
		foreach(var g in GenNPC) {
			genhp += Mathf.Max(g.Health, 0);
		}
		// Negative health is clamped so one overkilled generator does not pull the bar below the
		// others' share.
		_HP.fillAmount = genhp / _health;
	}

	private bool HasTopInRect() {
		//проверка есть ли наши цели
		foreach(var t in _TopTurrets) {
			if(!t) {
				continue;
			}
			NPCRemote npcr = t.GetComponent<NPCRemote>();
			if(!npcr.NPC.gameObject.activeSelf) {
				continue;
			}
			Vector3 v = pointer.transform.InverseTransformPoint(t.transform.position);
			float check = v.x / v.z;
			if(-0.9f < check && check < 0.9f && v.z > 0) {
				return true;
			}
		}
		return false;
	}
	//Если то направляем в центр экрана лучи
	private void AimTop() {
		//Найти ближнюю к центру цель
		GameObject go = null;
		foreach(var t in _TopTurrets) {
			if(!t) {
				continue;
			}
			NPCRemote npcr = t.GetComponent<NPCRemote>();
			if(!npcr.NPC.gameObject.activeSelf) {
				continue;
			}
			go = t;
			//Если по часовой стрелке
			if(!AntiClock) {
				break;
			}
		}
		if(go) {
			//Если нашли первый попавшийся объект то указываем его правельное напровление
			//Создаем точку с которой смотреть(игрок)
			GameObject pl = new GameObject();
			pl.transform.position = pointer.transform.position;
			pl.transform.LookAt(ShipContol.Player.transform);
			//Создаем точку которой смотреть должны
			GameObject p2 = new GameObject();
			p2.transform.position = pointer.transform.position;
			p2.transform.LookAt(go.transform);
			//Находим угол между ними
			float y = p2.transform.rotation.eulerAngles.y - pl.transform.rotation.eulerAngles.y;
			TopTurrets.transform.Rotate(0, -y, 0);
			//даем скорость аля разгон
			TopTurrets.transform.Rotate(0, AntiClock ? SpeedForRun : -SpeedForRun, 0);
			Destroy(pl);
			Destroy(p2);
		}
	}

	private IEnumerator Rotate() {
		//нужен запас между 2 стадией
		foreach(var t in _TopTurrets) {
			if(t) {
				t.SetActive(true);
			}
		}
		//Равернуть верхние точки по последней цели
		AimTop();
		float tm = 0;
        anim.SetBool("LaserShoot", true);
		float addspeed = 0;
		while(tm < RotationTime) {
			float angleY = (_RSpeed + addspeed) * Time.deltaTime;
			//Следим чтоб не было поворота против часовой стрелке
			if(AntiClock) {
				angleY *= -1;
			}
			TopTurrets.transform.Rotate(Vector3.up, angleY);
			//начинаем отсчет
			_time = 0;
			tm += Time.deltaTime;
			//ждем когда все выехать
			yield return null;
		}
		//Выключаем огонь
		anim.SetBool("LaserShoot", false);
		LaserSound.Stop();
		// Direction alternates each rotation.
		AntiClock = !AntiClock;
		foreach(var t in _TopTurrets) {
			StartCoroutine(DeActivateTopTurret(t));
		}
	}

	private IEnumerator DeActivateTopTurret(GameObject go) {
		// Waits a frame so Turret.DeActivate runs after this frame's rotation ends.
		yield return null;
		if(!go || !go.activeSelf) {
			yield break;
		}
		Turret t = go.GetComponent<Turret>();
		t.StartCoroutine(t.DeActivate(true));
		yield return new WaitForSeconds(t.AnimTime);
		if(go) {
			go.SetActive(false);
		}
	}
}
