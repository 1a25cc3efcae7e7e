/*
 * Shows an enemy's health bar only while the main camera is within 6 units. It fills the bar by
 * the ratio of current hit points to the hit points read at enable, and each late frame it turns
 * the bar to face the same way as the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHPBarLookAtCamera : MonoBehaviour
{
    public Image FlipHpImage;

    CharacterDamage health;
    Canvas canvas;
    Camera camera;
    public float hp;

    void OnEnable()
    {
        canvas = GetComponent<Canvas>();
        camera = Camera.main;
        // The search starts at the parent object and walks up its ancestors; the hit points found
        // here become the full-bar value.
        health = transform.parent.gameObject.GetComponentInParent<CharacterDamage>();

        if (health != null)
            hp = health.hitPoints;
    }

    void Update()
    {
        if (camera != null && canvas != null)
        {
            if(Vector3.Distance(camera.gameObject.transform.position,transform.position) > 6)
            {
                if (canvas.enabled)
                    canvas.enabled = false;
            }
            else
            {
                if (!canvas.enabled)
                    canvas.enabled = true;
                if(health != null)
                {
                    // For example, 30 current points against 60 starting points gives a fill of
                    // 0.5.
                    FlipHpImage.fillAmount = health.hitPoints / hp;
                }
            }
        }
    }

    void LateUpdate()
    {
        if(camera != null)
        {
            transform.LookAt(camera.transform);
            // This replaces the LookAt rotation, so the bar takes the camera's forward direction
            // and stays flat to the view.
            transform.rotation = Quaternion.LookRotation(camera.transform.forward);
        }
        
    }
}
