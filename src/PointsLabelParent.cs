/*
 * Pooled wrapper that sets the score text, starts the child PointsLabel animation and moves itself
 * under the feedback canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsLabelParent : MonoBehaviour
{
    public Text textField;
    private Transform child;
    private PointsLabel pointLabel;

    void Awake()
    {
        child = transform.GetChild(0);
        pointLabel = child.GetComponent<PointsLabel>();
    }

    public void Show(int score)
    {
        textField.text = "+ " + score;
        pointLabel.Show();
        // Reparenting keeps the world position the caller set beforehand.
        transform.SetParent(GameObject.Find(GameObjectName.FEEDBACKCANVAS).transform);
    }

    public void Show()
    {
        pointLabel.Show();
        transform.SetParent(GameObject.Find(GameObjectName.FEEDBACKCANVAS).transform);
    }
}
