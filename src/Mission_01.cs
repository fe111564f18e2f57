/*
 * Plans a random chain of checkpoints for a route and hands them out one at a time as targets.
 * MissionStarted picks a start from points1. BuildTrack then extends the chain by following each
 * checkpoint's CheckpointNeighbour links, writing the chosen direction and point back onto that
 * component; curCheckpoints and curCheckpointNum are the state both share. SetPlayerCar parks the
 * car on the first entry and removes it, so the list holds only targets, and CheckpointCollected
 * walks through those until the end triggers completion.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mission_01 : Mission {
    private int curCheckpointNum;
    /// <summary>
    /// Ordered route; index 0 is the start point until SetPlayerCar removes it.
    /// </summary>
    public List<Transform> curCheckpoints = new List<Transform>();
    private bool trackBuilded;

	private void MissionStarted(){
        
        InitPoints();

        trackBuilded = false;
        
        curCheckpointNum = 0;
        curCheckpoints.Clear();
        curCheckpoints.Add(points1[Random.Range(0, points1.Count)]);

        BuildTrack();
        
        if(!carPointGO)
            InstantiateCarPointGO();

        SetCarPointTransform(curCheckpoints[curCheckpointNum]);        

        // One call at index 0 plus up to nine here adds at most ten points, so the list holds at
        // most eleven entries before the start is removed; each successful call appends the point
        // that the next index reads.
        for(int i = 1; i < 10; i++){
            if(trackBuilded)
                break;

            curCheckpointNum = i;
            BuildTrack();
        }

        // Reset because SetPlayerCar removes the start, which shifts the first real target to
        // index 0.
        curCheckpointNum = 0;

        SetPlayerCar();

        SetCarPointTransform(curCheckpoints[curCheckpointNum]);
        SetSignDirection();

        carPointGO.transform.SetParent(transform);
	}

    private void BuildTrack(){
        CheckpointNeighbour curChNeighbour = curCheckpoints[curCheckpointNum].GetComponent<CheckpointNeighbour>();
        
        List<CheckpointNeighbour.CpNeighbour> availableNeighbours = new List<CheckpointNeighbour.CpNeighbour>();
        
        foreach(CheckpointNeighbour.CpNeighbour cpNeighbour in curChNeighbour.cpNeighbour){
            if(curCheckpointNum == 0){
                availableNeighbours.Add(cpNeighbour);
            }else{
                // Skipping the point just left and any point already listed keeps the route from
                // revisiting a checkpoint; at index 0 there is no previous point, so every
                // neighbour is allowed.
                if(cpNeighbour.point != curCheckpoints[curCheckpointNum-1])
                    if(!PointUsedInList(cpNeighbour.point))
                        availableNeighbours.Add(cpNeighbour);
            }
        }

        // A dead end ends the route, and the flag stops the caller's loop from extending it
        // further.
        if(availableNeighbours.Count == 0){
            trackBuilded = true;
            return;
        }
        
        int ip = Random.Range(0, availableNeighbours.Count);
        
        // Kept on the component so SetSignDirection can later read the turn to show at this
        // checkpoint.
        curChNeighbour.nextDir = availableNeighbours[ip].dir;
        curChNeighbour.nextPoint = availableNeighbours[ip].point;
        
        curCheckpoints.Add(curChNeighbour.nextPoint);
    }

    private bool PointUsedInList(Transform point){
        foreach(Transform tr in curCheckpoints)
            if(tr == point)
                return true;

        return false;
    }

    private void SetSignDirection(){
        Direction curSignDir = curCheckpoints[curCheckpointNum].GetComponent<CheckpointNeighbour>().nextDir;
        carPointGO.transform.GetComponent<Checkpoint2>().SetSignDirection(curSignDir);
    }

    private void SetPlayerCar(){
        Transform car = gameCtrl.curCar.transform;
        car.position = curCheckpoints[0].position;
        // Faces the car toward the next point before the start entry is dropped.
        car.LookAt(curCheckpoints[1].position);
        curCheckpoints.RemoveAt(0);

       gameCtrl.StopCar();
    }

    public void CheckpointCollected(){
        curCheckpointNum++;

        // Example: with five targets, the fifth collection makes the index 5, which is not below
        // Count, so the mission completes.
        if(curCheckpointNum < curCheckpoints.Count){
            SetCarPointTransform(curCheckpoints[curCheckpointNum]);
            SetSignDirection();
        }else{
            gameCtrl.MissionCompleted();
        }
    }
}
