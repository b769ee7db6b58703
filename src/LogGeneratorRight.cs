/*
 * Spawns logs the same way LogGenerator does, one every 0.15 seconds at a fixed x, but on rows 2
 * units lower: -2 to 14 in steps of 4, plus a second band 20 higher. The two sides therefore
 * interleave. The offset grows by 16 whenever PlayerController sets isPlus2, which only this class
 * clears. Heights come from a pool of five drawn without repeats, which is refilled and reshuffled
 * from the band passed to LogGen once it empties.
 */
using System.Collections.Generic;
using UnityEngine;

public class LogGeneratorRight : MonoBehaviour
{
    private List<float> unusedYPositions = new List<float>();// 사용되지 않은 Y 자리 목록

    [SerializeField] GameObject LogPrefab;

    [SerializeField] float spawnTime;

    [SerializeField] float logSpawnAtXaxis;

    [SerializeField] float[] logLengths;

    public float plusYPositions;

    private float[] fixedYPositions;
    private float[] fixedYPositions2;

    void Start()
    {
        plusYPositions = 0.0f;
        // These base rows only fill the first pool; Update replaces the array every frame.
        fixedYPositions = new float[] { -2.0f, 2.0f, 6.0f, 10.0f, 14.0f };
        // List 초기화
        unusedYPositions.Clear();

        // 초기에 사용 가능한 Y 자리를 설정
        unusedYPositions.AddRange(fixedYPositions);

        // 무작위로 Y 자리 순서를 섞음
        ShuffleList(unusedYPositions);
    }


    // Update is called once per frame
    void Update()
    {
        // Example: at offset 16 the bands are 14 to 30 and 34 to 50, in steps of 4.
        fixedYPositions = new float[] { (-2.0f + plusYPositions), (2.0f + plusYPositions), (6.0f + plusYPositions), (10.0f + plusYPositions), (14.0f + plusYPositions) };
        fixedYPositions2 = new float[] { (-2.0f + plusYPositions + 20.0f), (2.0f + plusYPositions + 20.0f), (6.0f + plusYPositions + 20.0f), (10.0f + plusYPositions + 20.0f), (14.0f + plusYPositions + 20.0f) };

        // The offset is applied after this frame's bands are built, so it shows up next frame.
        if (PlayerController.isPlus2)
        {
            plusYPositions = plusYPositions + 16.0f;
            PlayerController.isPlus2 = false;
        }

        LogGen(fixedYPositions);
        LogGen(fixedYPositions2);
    }

    public void LogGen(float[] yposition)
    {
        // 로그 위치랑 통나무 길이 생성 코드
        spawnTime += Time.deltaTime;
        // Both LogGen calls share spawnTime, so spawns from the two bands together are spaced at
        // least 0.15 seconds apart.
        if (spawnTime >= .15f)
        {
            float logLength = logLengths[Random.Range(0, logLengths.Length)];

            if (unusedYPositions.Count > 0)
            {
                float yPos = GetAndRemoveRandomUnusedY();
                Vector3 logSpawnLocaton = new Vector3(logSpawnAtXaxis, yPos, 0);
                GameObject logObject = Instantiate(LogPrefab, logSpawnLocaton, Quaternion.identity);
                logObject.transform.localScale = new Vector3(logLength, 1, 1);
                spawnTime = 0;
            }
            else
            {
                // A refill does not reset spawnTime, so the following call spawns straight away
                // from the fresh pool. The band used is whichever one the call that found the pool
                // empty was passed.
                unusedYPositions.Clear();
                unusedYPositions.AddRange(yposition);
                ShuffleList(unusedYPositions);
            }
        }
    }

    float GetAndRemoveRandomUnusedY()
    {
        // Picks and removes a random remaining row, so each of the five rows gets exactly one log
        // before the pool refills.
        int randomIndex = Random.Range(0, unusedYPositions.Count);
        float result = unusedYPositions[randomIndex];
        unusedYPositions.RemoveAt(randomIndex);
        return result;
    }

    // 목록 안에 숫자의 순서를 섞는 메서드
    void ShuffleList<T>(List<T> list)
    {
        // Shuffles in place by swapping each slot, from the last down, with a random slot at or
        // below it.
        int count = list.Count;
        while (count > 1)
        {
            count--;
            int randomIndex = Random.Range(0, count + 1);
            T value = list[randomIndex];
            list[randomIndex] = list[count];
            list[count] = value;
        }
    }

}
