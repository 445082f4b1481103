using UnityEngine;

/// <summary>
/// Walks along huong, turns at ChuyenHuong markers, and dies once life reaches zero or below.
/// </summary>
public class AnimalControl : MonoBehaviour
{
    /// <summary>
    /// Cac hieu ung nga xuong
    public GameObject deafEff;
    public GameObject hurtEff;

    /// <summary>
    /// Am thanh die
    public AudioClip die;

    /// <summary>
    /// Chi so gia tri mau
    private float life;
    /// <summary>
    /// Component animator trong game object
    /// </summary>
    private Animator animator;

    private float speed;

    private float huong;

    private bool isDied;

    /// <summary>
    /// khoi tao cac tham so ban dau
    /// </summary>
    void OnEnable()
    {
        speed = 1f;
        isDied = false;
        life = 1f;
    }

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();

        huong = 1f;
        // A prefab placed mirrored (negative x scale) starts walking left.
        if (transform.localScale.x < 0)
        {
            huong = -1f;
        }
    }
    /// <summary>
    /// Tinh toan cac quy luat vat ly tac dong
    /// </summary>
    void FixedUpdate()
    {
        // Runs every physics step while dead; the isDied guard in Die keeps kills and coins from
        // being awarded more than once.
        if (life <= 0)
        {
            Die();
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (life > 0)
        {
            transform.Translate(Vector3.right * huong * speed * Time.deltaTime);
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if ("Bullet".Equals(col.gameObject.tag))
        {
            // Life starts at 1, so a lifeKill of 1 or more kills in one hit; 0.5 takes two hits.
            float diem = col.gameObject.GetComponent<BulletControl>().lifeKill;
            life -= diem;
            if (life <= 0)
            {
                Die();

                Instantiate(deafEff, transform.position, transform.rotation);


            }
            else
            {
                Instantiate(hurtEff, transform.position, transform.rotation);
            }
        }
        //va cham voi nhan vat
        else if ("Hero".Equals(col.gameObject.tag))
        {
            // Life never exceeds 1, so hero contact always kills.
            life -= 1;
            if (life <= 0)
            {
                Die();

                Instantiate(deafEff, transform.position, transform.rotation);
            }
            else
            {
                Instantiate(hurtEff, transform.position, transform.rotation);
            }
        }
        //chuyen huong
        else if ("ChuyenHuong".Equals(col.gameObject.tag))
        {
            Vector3 scaleUpdate = transform.localScale;
            // Scale and huong flip together so the sprite faces the way it walks.
            scaleUpdate.x = -scaleUpdate.x;
            huong = -huong;
            transform.localScale = scaleUpdate;
        }
    }

    void Die()
    {
        //gan cho la trang thai down
        animator.SetInteger("status", 10);

        if (!isDied)
        {
            HeroControl hero = HeroControl.heroInstall.GetComponent<HeroControl>();
            hero.kills++;
            hero.IncreateCoins(5);

            if (GameManager.playSound)
            {
                GetComponent<AudioSource>().PlayOneShot(die);
            }
            isDied = true;
        }
    }

    public void DestroyObject()
    {
        // Deactivates instead of destroying, so OnEnable resets speed, life and isDied when the
        // object is reused.
        gameObject.SetActive(false);
    }
}
