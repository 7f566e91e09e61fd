/*
 * Shows colour-blindness test tables one at a time. NextTable spawns a table not used before,
 * slides it to x 0, and counts it until numberTable is reached. The next call after that adds 2 to
 * the counter, which pushes it past numberTable + 1 so Update starts Done. Setting isTableDone
 * spawns an extra table in place, without the slide or a count. Done plays the closing clips,
 * shows the win panel, and switches to the oculist cabinet.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DaltonismController : MonoBehaviour {
	public static DaltonismController instance;

	public List<int> usedTable;

	public GameObject[] tables;

	public bool isTableDone;

	public int numberTable;

	public int counterTable;

	private GameObject table;

	private bool isOne = true;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		numberTable = 3;
		usedTable = new List<int>();
		NextTable();
	}

	private void Update()
	{
		if (isTableDone)
		{
			InstanceTable();
			isTableDone = false;
		}
		// With numberTable 3, three calls leave counterTable at 3. The fourth call makes it 5,
		// which meets 5 >= 4, and isOne keeps Done to a single start.
		if (counterTable >= numberTable + 1 && isOne)
		{
			StartCoroutine(Done());
			isOne = false;
		}
	}

	private void InstanceTable()
	{
		// Tables spawn off to the right at x 15. NextTable then slides them in, while isTableDone
		// spawns leave them there.
		table = Object.Instantiate(tables[SetUniqueTable()], new Vector3(15f, 0.5f, -3f), Quaternion.identity);
	}

	public void NextTable()
	{
		AudioController.PlaySound("ZvykZaleta");
		if (counterTable < numberTable)
		{
			InstanceTable();
			table.transform.DOMoveX(0f, 1f);
			table.GetComponent<Animator>().Play("DaltonismTable");
			counterTable++;
		}
		else
		{
			counterTable += 2;
		}
	}

	public int SetUniqueTable()
	{
		int tableIndex = Random.Range(0, tables.Length);
		// While some indices remain unused, this retries until it finds one and records it. Once
		// every table is used, it returns any random index without recording it.
		if (usedTable.Count != tables.Length)
		{
			if (usedTable.Contains(tableIndex))
			{
				return SetUniqueTable();
			}
			usedTable.Add(tableIndex);
			return tableIndex;
		}
		return tableIndex;
	}

	private IEnumerator Done()
	{
		AudioController.Release();
		float delay = AudioController.PlaySound("hp-81");
		AudioController.PlaySound("Yspeshno vupolneno");
		ManagerWinLevel.instance.PanelShow();
        yield return new WaitForSeconds (delay);
        FenveFen.SceneLoader.Instance.SwitchToScene(FenveFen.Scenes.OculistCabinet, FenveFen.SceneLoader.TransitionMethod.Default);
		BufferManager.SetVar(BufferManager.Vars.CabinetState, "Final");
		// The counter is reset after the scene switch call so a later run of this controller
		// starts counting from zero.
		counterTable = 0;
	}
}
