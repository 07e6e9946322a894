/*
 * Makes a shooter follow the pointer ray and fire a set number of charges at a target. InitShooter
 * shows the children, fills the first electronCount cases and loads the bullet. Shooter empties
 * the next case and moves the bullet to the target with iTween. iTween's start and complete
 * callbacks clear and restore isLoaded, send the bullet back to its load point and report the hit
 * to the target. The S, Space, N and R keys drive these steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Shooting : MonoBehaviour {

    /// <summary>
    /// Needs at least electronCount entries, because cases are indexed by that count and by shot
    /// number.
    /// </summary>
    public List<GameObject>bulletCaseList;
    public GameObject bulletCase;
    public GameObject _bulletObj;
    public float bulletSpeed = 1.0f;
    private int currentBulletCount;
    private int shootCount;
    bool isLoaded;
    public Transform bulletLoadPos;

    [Header("Temp")]
    public GameObject TargetObj;
    public int electronCount;
    public Material emptyBullet;
    public Material fullBullet;
    public AudioSource audioSource;
    public Material shootMat, normMat;
    void Start()
    {
        shootCount = 0;
        
    }
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.S)) {
            InitShooter();
        }
        if (Input.GetKeyDown(KeyCode.Space)) {
            Shooter(TargetObj.transform);
        }
        if (Input.GetKeyDown(KeyCode.N)) {
            OnLoadNextBullet();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            ResetShooter();
        }
        // Copies the ray transform's world position and rotation into local values every frame.
        transform.localPosition = FindObjectOfType<OVRInputModule>().rayTransform.position;
        transform.localRotation = FindObjectOfType<OVRInputModule>().rayTransform.rotation;
    }

    public void InitShooter(){
        //set Active childrens
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }

        // Only for electron for now. Need to update the dynamically
        currentBulletCount = electronCount;

        // Separate isLoaded for Single Electron Shooting.
        for (int i = 0; i < currentBulletCount; i++)
        {
            bulletCaseList[i].transform.GetComponent<MeshRenderer>().material = fullBullet;
            bulletCaseList[i].transform.GetChild(0).gameObject.SetActive(true);
        }        
        _bulletObj.GetComponent<Bullet>().OnLoadBullet(true);
        isLoaded = true;
    }
    public void Shooter(Transform _target)
    {
        TargetObj = _target.gameObject;
        Debug.Log("shootCount" + shootCount);
        if (isLoaded)
        {
            // With electronCount 3, shots 0 to 2 fire; later presses made while loaded only raise
            // shootCount.
            if (shootCount < electronCount)
            {
                bulletCaseList[shootCount].transform.GetComponent<MeshRenderer>().material = emptyBullet;
                bulletCaseList[shootCount].transform.GetChild(0).gameObject.SetActive(false);
                _bulletObj.GetComponent<Bullet>().OnParticlesEnable();
                audioSource.Play();
                FindObjectOfType<LaserPointer>().gameObject.GetComponent<LineRenderer>().material = shootMat;
                // iTween calls these callbacks by name on this GameObject, so OnShootStart and
                // OnDestinationReached must keep their names.
                iTween.MoveTo(_bulletObj, iTween.Hash
                ("position", _target.position,
                "time", bulletSpeed,
                 "easeType", "linear",
                 "onstart", "OnShootStart",
                 "onstarttarget", gameObject,
                 "oncomplete", "OnDestinationReached",
                 "oncompletetarget", gameObject
                 ));
            }
            // With electronCount 3, the third shot leaves shootCount at 3, so on arrival
            // OnLoadNextBullet sees 3 >= 3 and hides the bullet.
            shootCount++;
        }
    }

    public void OnBulletCaseEmpty()
    {
        _bulletObj.GetComponent<Bullet>().OnLoadBullet(false);
    }
    public void OnShootStart()
    {
        // Clearing isLoaded as the move starts blocks further shots until the bullet arrives and
        // is reloaded.
        isLoaded = false;
    }
    public void OnDestinationReached()
    {
        _bulletObj.GetComponent<Bullet>().OnDestinationReached();
        OnLoadNextBullet();

        // To test set the material to normal
        FindObjectOfType<LaserPointer>().gameObject.GetComponent<LineRenderer>().material = normMat;
        // The target is the transform last passed to Shooter, and it must carry an
        // ObjectClickable.
        TargetObj.GetComponent<ObjectClickable>().OnCorrectElectronPlaced();
    }
    public void OnLoadNextBullet()
    {
        OnLoadBullet();
        isLoaded = true;
        // Once every case is spent, the bullet is hidden.
        if (shootCount >= electronCount)
        {
            OnBulletCaseEmpty();
        }
    }

    public void OnLoadBullet()
    {
        _bulletObj.GetComponent<Transform>().position = bulletLoadPos.position;
    }

    public void ResetShooter()
    {
        //set Active childrens
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        // Case materials are left as they are until InitShooter refills them.
        currentBulletCount  = 0;
        shootCount          = 0;
    }
}
