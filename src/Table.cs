/*
 * Places CircleRotation's shared instance on a random cell from one of five rows of transforms.
 * RowPointSet copies the chosen row into rowTmp, stores the picked index in rndSymbol and sets the
 * circle's scale. Row numbers outside 1 to 5 change nothing.
 */
using UnityEngine;

public class Table : MonoBehaviour
{
    public Transform[] row1;
    public Transform[] row2;
    public Transform[] row3;
    public Transform[] row4;
    public Transform[] row5;
    public int rndSymbol;
    /// <summary>
    /// Copy of the row chosen last. It is a new array each call, so replacing its slots leaves the
    /// rows intact, though the Transforms are the same objects.
    /// </summary>
    public Transform[] rowTmp;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void RowPointSet(int rowNumber)
    {
        switch(rowNumber)
        {
            case 1:
                {
                    rowTmp = new Transform[row1.Length];
                    for(int i=0;i<row1.Length;i++)
                    {
                        rowTmp[i] = row1[i];
                    }
                    // Integer Random.Range excludes its upper bound, so a row of 4 yields 0 to 3,
                    // which indexes rowTmp and the row alike. An empty row gives 0, and the next
                    // line throws.
                    rndSymbol = Random.Range(0, row1.Length);
                    CircleRotation.instance.SetPos(row1[rndSymbol]);
                    CircleRotation.instance.SetScale(new Vector2(0.5f, 0.5f));
                }
                break;
            case 2:
                {
                    rowTmp = new Transform[row2.Length];
                    for (int i = 0; i < row2.Length; i++)
                    {
                        rowTmp[i] = row2[i];
                    }
                    rndSymbol = Random.Range(0, row2.Length);
                    CircleRotation.instance.SetPos(row2[rndSymbol]);
                    // Rows 2 to 5 use this smaller scale; only row 1 uses 0.5.
                    CircleRotation.instance.SetScale(new Vector2(0.3f, 0.3f));
                }
                break;
            case 3:
                {
                    rowTmp = new Transform[row3.Length];
                    for (int i = 0; i < row3.Length; i++)
                    {
                        rowTmp[i] = row3[i];
                    }
                    rndSymbol = Random.Range(0, row3.Length);
                    CircleRotation.instance.SetPos(row3[rndSymbol]);
                    CircleRotation.instance.SetScale(new Vector2(0.3f, 0.3f));
                }
                break;
            case 4:
                {
                    rowTmp = new Transform[row4.Length];
                    for (int i = 0; i < row4.Length; i++)
                    {
                        rowTmp[i] = row4[i];
                    }
                    rndSymbol = Random.Range(0, row4.Length);
                    CircleRotation.instance.SetPos(row4[rndSymbol]);
                    CircleRotation.instance.SetScale(new Vector2(0.3f, 0.3f));
                }
                break;
            case 5:
                {
                    rowTmp = new Transform[row5.Length];
                    for (int i = 0; i < row5.Length; i++)
                    {
                        rowTmp[i] = row5[i];
                    }
                    rndSymbol = Random.Range(0, row5.Length);
                    CircleRotation.instance.SetPos(row5[rndSymbol]);
                    CircleRotation.instance.SetScale(new Vector2(0.3f, 0.3f));
                }
                break;
        }
    }
}
