/*
 * Bridges this Unity object to static methods of an Android Java class, passing the current
 * activity and, in most calls, this object's name. The private handlers below are not called from
 * C# and take one string, so they are reached by message to that name. Start must have found the
 * activity and class before any other call works. An init completion shows recommendations, a
 * reward list adds coin rewards to the player, and a task list has each task's event id reported
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Web.Script.Serialization;
public class Alvara : MonoBehaviour {
	private AndroidJavaClass jc ;
	private AndroidJavaObject jo ;
	private AndroidJavaClass zplayjc;
	// Use this for initialization
	void Start () {
		// If any lookup fails, the fields stay null, so each later call throws
		// NullReferenceException; the error is only logged here.
		try{
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic <AndroidJavaObject> ("currentActivity");
		zplayjc = new AndroidJavaClass ("com.example.zplayhtunitydemo.MainActivity");
		}catch (System.Exception e){
			Debug.Log(e.ToString());
			Gameplay.Print (e.ToString ());
		}
	}

	public void Init (){
		object[] parameters = new object[]{jo,"0",gameObject.name};
		zplayjc.CallStatic("AlvaraHTInit",parameters);
	}
	public void ShowRecommend (){
		object[] parameters = new object[]{jo,"1",gameObject.name};
		zplayjc.CallStatic("AlvaraHTShowRecommend",parameters);
	}

	public void GetRewards(){
		object[] parameters = new object[]{jo,gameObject.name};
		zplayjc.CallStatic("AlvaraHTGetRewards",parameters);
	}
	public void GetTaskList(){
		object[] parameters = new object[]{jo,gameObject.name};
		zplayjc.CallStatic("AlvaraHTGetTaskList",parameters);
	}
	public void ReportingTasks(string eventId){
		object[] parameters = new object[]{jo, eventId ,gameObject.name};
		zplayjc.CallStatic("AlvaraHTReportingTasks",parameters);
	}
	
	public void PushInit (){
		object[] parameters = new object[]{jo};
		zplayjc.CallStatic("AlvaraPushInit",parameters);
	}
	
	
	public void InitComplete(string data){
		zplayjc.CallStatic("showLog",data);
		// A failure to show recommendations is printed rather than thrown back to the caller.
		try{
			ShowRecommend ();
		}catch (System.Exception e){
			Gameplay.Print(e.ToString());
		}
	}
	private void onShowSuccess(string data){
		zplayjc.CallStatic("showLog",data);
		Gameplay.Print ("show success");
	}
	private void onShowFail(string data){
		zplayjc.CallStatic("showLog",data);
		Gameplay.Print ("show fail");
	}
	private void onShowClose(string data){
		zplayjc.CallStatic("showLog",data);
		Gameplay.Print ("show close");
	}
	
	
	private void onGetRewardsSuccess(string data){
		zplayjc.CallStatic("showLog",data);
		
		JavaScriptSerializer jsonSerialize = new JavaScriptSerializer();
		Reward [] rewards = jsonSerialize.Deserialize<Reward []> (data);//这个字符串中包含的奖励信息是json格式，，解析后给游戏发放奖励
		// Only "coin" rewards are applied and other types are skipped; a non-numeric value makes
		// int.Parse throw, which stops the remaining rewards.
		foreach (Reward reward in rewards) {
			if(reward.awardType=="coin")Data.AddCoin(int.Parse(reward.value));//增加金币
		}
	}
	private void onGetRewardsFail(string data){
		zplayjc.CallStatic("showLog",data);
	}
	
	
	private void onGetTaskListSuccess(string data){
		zplayjc.CallStatic("showLog",data);
		
		JavaScriptSerializer jsonSerialize = new JavaScriptSerializer();
		Task [] tasks = jsonSerialize.Deserialize<Task []> (data);//这个字符串中包含的任务信息是json格式，，解析后给游戏报告任务
		// Each task sends its own report, so an empty list reports nothing.
		foreach (Task task in tasks) {
			ReportingTasks(task.eventId);
		}
	}
	private void onGetTaskListFail(string data){
		zplayjc.CallStatic("showLog",data);
	}
	
	private void onReportingTasksSuccess(string data){
		zplayjc.CallStatic("showLog",data);
	}
	private void onReportingTasksFail(string data){
		zplayjc.CallStatic("showLog",data);
	}
	
	/// <summary>
	/// Property names must match the JSON keys, since the serializer fills properties by name.
	/// </summary>
	private class Reward{
		public string awardType{get;set;}
		public string value{get;set;}
	}
	private class Task{
		public string taskType{get;set;}
		public string eventId{get;set;}
		public string value{get;set;}
	}
}
