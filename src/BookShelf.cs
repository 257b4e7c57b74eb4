/*
 * Drives a scrollable book shelf: it fetches a JSON catalog of Configuration entries over HTTP and
 * fills a grid with BookItem prefabs, each of which downloads its own cover texture. Show and
 * DownImageAndScene load the full catalog through DownloadJson. Click_Search posts the search box
 * text to the fuzzy-query service. The category buttons filter the cached catalog against name
 * lists. Every path ends in addGride, which sizes the collider on bss and creates the items; the
 * shared index field tracks how many entries have been placed. Before loading, each path clears
 * the grid and stops this component's running coroutines.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using Vuforia;

public class BookShelf : MonoBehaviour
{
	/// <summary>
	/// Text box whose value, trimmed, is posted as the fuzzy search term.
	/// </summary>
	public UIInput search = null;
	public UIScrollBar scrollBar;//滚动条
	//数据库名、图片名
	public string sceneJsonUrl = "http://203.0.113.10:8080/ARInterface/InstitutionService";
	//图片
	public string imageurl = "http://203.0.113.10:8080/ARManagementSystem/images/";
	/// <summary>
	/// Full catalog as last parsed from the server. DownloadJsonNameAll fetches it only while it is
	/// null; otherwise it filters this cached copy.
	/// </summary>
	public List<Configuration>configurations;
	/// <summary>
	/// Set by addGride from the integer that follows the "Banben_" prefix of a catalog entry. Such
	/// entries are never shown as books.
	/// </summary>
	public 	int versionNum;
	//模糊查询
	public string fuzzyQuery = "http://203.0.113.10:8080/ARInterface/FuzzyQueryService";
	/// <summary>
	/// Entries currently placed, or being placed, in the grid. RemoveGrid clears it and addGride
	/// refills it.
	/// </summary>
	public List<Configuration> scrollConfigurations = new List<Configuration>();
	/// <summary>
	/// Object whose BoxCollider size addGride sets to fit the number of entries.
	/// </summary>
	public GameObject bss;
	/// <summary>
	/// Count of entries addGride has processed for the current list, version entries included. It
	/// is reset to 0 before each new list so placement restarts from the first entry.
	/// </summary>
	public int index;
	private bool flag = true;
	//数据库类型
	private ArrayList gaozhiJidian = new ArrayList();//高职机电
	private ArrayList gaozhiJianzhu = new ArrayList();//高职建筑
	private ArrayList gaozhiQiche= new ArrayList();//高职汽车
	private ArrayList gaozhiDaoqiao = new ArrayList();//高职道桥与铁道
	private ArrayList gaozhiChenggui = new ArrayList();//高职城轨
	private ArrayList gaozhiYishu = new ArrayList();//高职艺术
	private ArrayList benkeJixie = new ArrayList();//本科机械
	private ArrayList benkeTumu = new ArrayList();//本科土木
	private ArrayList zhongzhiJixie = new ArrayList();//中职机械
	private ArrayList zhongzhiJianzhu = new ArrayList();//中职建筑
	private ArrayList zhongzhiQiche = new ArrayList();//中职汽车
	private ArrayList gaozhi = new ArrayList();//高职所有
	private ArrayList benke = new ArrayList();//本科所有
	private ArrayList zhongzhi = new ArrayList();//中职所有
	/// <summary>
	/// Every bookname from each successful full-catalog download; the category buttons scan it for
	/// prefixes. It is only ever appended to, so repeated loads add repeated names, which the
	/// membership tests ignore.
	/// </summary>
	private ArrayList allBooks = new ArrayList();//全部图书

	//界面切换菜单
	public GameObject go1,go3, go4;
	//数据库名及图片url
	public void DownImageAndScene()
	{
		// When JudgeNetworkConnection reports no connection, only a prompt is shown and nothing is
		// loaded.
		NetworkConnections networkConnection = new NetworkConnections();
		//判断网络情况
		if (networkConnection.JudgeNetworkConnection ()) {

			// Clears the grid and scroll position before the new catalog arrives.
			InitData ();
		
			// Stops running catalog and cover downloads so they cannot add items or textures after
			// the reset.
			StopAllCoroutines ();
			StartCoroutine (DownloadJson (sceneJsonUrl));
		} else {
			//界面提醒
				UIStatePlayer.instance.sPromptBox.Show("请检查网络连接！");
		}
	}
	/// <summary>
	/// Loads the full catalog from url, keeps it in configurations and allBooks, and shows all of
	/// it through the single-list addGride.
	/// </summary>
	private IEnumerator DownloadJson(string url)
	{
		//清空列表
		scrollConfigurations.Clear();
		//调用WWW API，发送请求
		WWW www = new WWW(url);
		yield return www;//等待服务器返回数据

		//判断是否请求到数据
		if(www.error == null)
		{
			Debug.Log(www.text);
			// The response body must be a JSON array of Configuration objects; LitJson maps each
			// field to the property of the same name.
			configurations = JsonMapper.ToObject<List<Configuration>>(www.text);

			//逆置列表
			if (configurations.Count > 1) {
				// Reverses all but the first entry, so the first stays on top: [A, B, C, D]
				// becomes [A, D, C, B]. Lists of zero or one entry are left as they are.
				configurations.Reverse (1, configurations.Count - 1);
			}
			for (int i = 0; i < configurations.Count; i++) {
				allBooks.Add (configurations[i].bookname);
			}
		}

		//添加到网格组件中
		scrollConfigurations.AddRange(configurations);
		// InitData has already reset index, so addGride starts placing from the first entry.
		addGride (scrollConfigurations);
	}
	//将数据添加到card列表中（模糊查询）
	private IEnumerator DownloadJsonName(string url)
	{
		//调用WWW API，发送请求
		WWWForm form = new WWWForm ();

		//以字段、值的方式发送数据
		form.AddField ("bookname",search.value.Trim());

		//发送请求
		WWW www = new WWW(url, form);
		yield return www;//等待服务器返回数据

		//判断是否请求到数据
		if(www.error == null)
		{
			//获取到的数据转化为集合
			List<Configuration>Configurations  = JsonMapper.ToObject< List<Configuration> >(www.text);
			//逆置列表
			if(Configurations.Count > 1)
			{
				// The whole result list is reversed here, including its first entry, unlike the
				// full catalog in DownloadJson.
				Configurations.Reverse();
			}
			if (Configurations.Count == 0) {
				//界面提醒
				UIStatePlayer.instance.sPromptBox.Show ("没有搜索到图书！");
			}
			//将数据追加到列表中
			scrollConfigurations.AddRange(Configurations);
			//筛选模糊查询

			ArrayList list = new ArrayList();
			// The filter list is built from scrollConfigurations, which RemoveGrid in Click_Search
			// has just emptied, so it holds exactly this search's results, and they are shown in
			// their reversed order.
			foreach (Configuration configuration in scrollConfigurations) {
				list.Add(configuration.bookname);
			}
				//添加到网格组件中
				addGride (Configurations,list);
		}
	}
	//删除Grid中的组件
	public void RemoveGrid()
	{
		// Clears the shown entries and index, then destroys every child of the grid.
		scrollConfigurations.Clear();
		index = 0;
		// Each link of the chain is null-checked, so when the shelf UI is absent this only clears
		// the list and index.
		if (UIStatePlayer.instance != null)
		{
			if (UIStatePlayer.instance.sBookShelfScrollView != null) {
				if (UIStatePlayer.instance.sBookShelfScrollView.grud != null) {
					if (UIStatePlayer.instance.sBookShelfScrollView.grud.transform != null) {
						while (UIStatePlayer.instance.sBookShelfScrollView.grud.transform.childCount > 0) {
							// DestroyImmediate removes the child at once, so childCount falls on
							// each pass and the loop ends. A deferred Destroy would leave
							// childCount unchanged within this frame, and the loop would not end.
							DestroyImmediate (UIStatePlayer.instance.sBookShelfScrollView.grud.transform.GetChild (0).gameObject);
						}
					}
				}
			}
		}

	}
	/// <summary>
	/// Loads one cover image and assigns it to texture. On a request error, the texture keeps its
	/// current image.
	/// </summary>
	public IEnumerator downloadImage(string url,UITexture texture)
	{
		WWW www = new WWW (url);

		yield return www;

		if (www.error == null) {
			texture.mainTexture = www.texture;
		}

	}
	//搜索
	public void Click_Search()
	{
		//隐藏菜单
		go1.gameObject.SetActive (false);
		go3.gameObject.SetActive (false);
		go4.gameObject.SetActive (false);
		//滚动条置顶，清空列表,复位
		scrollBar.value = 0;
		// Empties the grid before any results arrive.
		RemoveGrid ();
		// Resetting the scroll view and repositioning the emptied grid makes the next items start
		// at the top.
		UIStatePlayer.instance.sBookShelfScrollView.scrollView.ResetPosition ();
		UIStatePlayer.instance.sBookShelfScrollView.grud.repositionNow = true;
		UIStatePlayer.instance.sBookShelfScrollView.grud.Reposition ();
		//刷新显示


		StopAllCoroutines ();
		// The coroutine runs up to its first yield immediately, so the search text is read and
		// trimmed at the moment of the click.
		StartCoroutine (DownloadJsonName (fuzzyQuery));

	}
	//分类
	//高职道桥
	public void Gaozhi_daoqiao()
	{
		InitData ();

		//刷新显示
		StopAllCoroutines ();

		// Collects catalog names that start with "GZDQ_" into the category list. The list is not
		// cleared, so each click appends those names again, which does not change which entries
		// match.
		for (int i = 0; i < allBooks.Count; i++) {
			if (allBooks[i].ToString().StartsWith("GZDQ_")) {
				gaozhiDaoqiao.Add(allBooks[i].ToString());
			}
		}
		// Filters the cached catalog against the seeded names plus the prefixed ones. The other
		// category buttons follow the same steps with their own prefix and list.
		StartCoroutine (DownloadJsonNameAll (fuzzyQuery, gaozhiDaoqiao));
	}

	//高职艺术
	public void Gaozhi_yishu()
	{
		InitData ();
	
		//刷新显示
		StopAllCoroutines ();

		for (int i = 0; i < allBooks.Count; i++) {
			if (allBooks[i].ToString().StartsWith("GZYS_")) {
				gaozhiYishu.Add(allBooks[i].ToString());
			}
		}
		StartCoroutine (DownloadJsonNameAll (fuzzyQuery, gaozhiYishu));
	}
	//高职城轨
	public void Gaozhi_chenggui()
	{
		InitData ();

		//刷新显示
		StopAllCoroutines ();
		for (int i = 0; i < allBooks.Count; i++) {
			if (allBooks[i].ToString().StartsWith("GZCG_")) {
				gaozhiChenggui.Add(allBooks[i].ToString());
			}
		}
		StartCoroutine (DownloadJsonNameAll (fuzzyQuery, gaozhiChenggui));
	}
	//高职汽车
	public void Gaozhi_qiche()
	{
		InitData ();

		//刷新显示
		StopAllCoroutines ();
		for (int i = 0; i < allBooks.Count; i++) {
			if (allBooks[i].ToString().StartsWith("GZQC_")) {
				gaozhiQiche.Add(allBooks[i].ToString());
			}
		}
		StartCoroutine (DownloadJsonNameAll (fuzzyQuery, gaozhiQiche));
	}
	//高职机电
	public void Gaozhi_jidian()
	{
		InitData ();

		//刷新显示
		StopAllCoroutines ();
		for (int i = 0; i < allBooks.Count; i++) {
			if (allBooks[i].ToString().StartsWith("GZJD_")) {
				gaozhiJidian.Add(allBooks[i].ToString());
			}
		}
		StartCoroutine (DownloadJsonNameAll (fuzzyQuery, gaozhiJidian));
	}
	//高职建筑
	public void Gaozhi_jianzhu()
	{
		InitData ();

		//刷新显示
		StopAllCoroutines ();
		for (int i = 0; i < allBooks.Count; i++) {
			if (allBooks[i].ToString().StartsWith("GZJZ_")) {
				gaozhiJianzhu.Add(allBooks[i].ToString());
			}
		}
		StartCoroutine (DownloadJsonNameAll (fuzzyQuery, gaozhiJianzhu));
	}

	//本科机械
	public void Benke_jixie()
	{
		InitData ();
		//刷新显示
		StopAllCoroutines ();
		for (int i = 0; i < allBooks.Count; i++) {
			if(allBooks[i].ToString().StartsWith("BKJX_")){
				benkeJixie.Add(allBooks[i].ToString());
			}
		}
		StartCoroutine(DownloadJsonNameAll(fuzzyQuery,benkeJixie));
	}
	//本科土木
	public void Benke_tumu()
	{
		InitData ();

		StopAllCoroutines ();
		for (int i = 0; i < allBooks.Count; i++) {
			if(allBooks[i].ToString().StartsWith("BKTM_")){
				benkeTumu.Add(allBooks[i].ToString());
			}
		}
		StartCoroutine(DownloadJsonNameAll(fuzzyQuery,benkeTumu));
	}
	//中职建筑
	public void Zhongzhi_jianzhu()
	{
		InitData ();

		//刷新显示
		StopAllCoroutines ();
	for (int i = 0; i < allBooks.Count; i++) {
		if(allBooks[i].ToString().StartsWith("ZZJZ_")){
			zhongzhiJianzhu.Add(allBooks[i].ToString());
		}
	}
		StartCoroutine(DownloadJsonNameAll(fuzzyQuery, zhongzhiJianzhu));
	}
	//中职机械	
	public void Zhongzhi_jixie()
	{
		InitData ();

		StopAllCoroutines ();
		for (int i = 0; i < allBooks.Count; i++) {
		if(allBooks[i].ToString().StartsWith("ZZJX_")){
			zhongzhiJixie.Add(allBooks[i].ToString());
		}
	}
		StartCoroutine (DownloadJsonNameAll (fuzzyQuery, zhongzhiJixie));
	}
	//中职汽车
	public void Zhongzhi_qiche()
	{
		InitData ();

		//刷新显示
		StopAllCoroutines ();
		for (int i = 0; i < allBooks.Count; i++) {
			if(allBooks[i].ToString().StartsWith("ZZQC_")){
				zhongzhiQiche.Add(allBooks[i].ToString());
			}
		}
		StartCoroutine(DownloadJsonNameAll(fuzzyQuery, zhongzhiQiche));
	}
	//分类
	public void Gaozhi()
	{
		// Only the matching sub-menu is shown: go1 here, go3 for Benke, go4 for Zhongzhi.
		go1.gameObject.SetActive (true);
		go3.gameObject.SetActive (false);
		go4.gameObject.SetActive (false);
		InitData ();
	
		StopAllCoroutines ();
		for (int i = 0; i < allBooks.Count; i++) {
			// "GZ" without an underscore matches every name that any "GZxx_" prefix matches, so
			// this list covers all of them, along with the sub-lists combined in Start.
			if(allBooks[i].ToString().StartsWith("GZ")){
				gaozhi.Add(allBooks[i].ToString());
			}
		}
		StartCoroutine (DownloadJsonNameAll (fuzzyQuery, gaozhi));
	}
	public void Benke()
	{
		go1.gameObject.SetActive (false);
		go3.gameObject.SetActive (true);
		go4.gameObject.SetActive (false);
		InitData ();

		StopAllCoroutines ();
		for (int i = 0; i < allBooks.Count; i++) {
			// Same broad match for every name starting with "BK".
			if(allBooks[i].ToString().StartsWith("BK")){
				benke.Add(allBooks[i].ToString());
			}
		}
		StartCoroutine(DownloadJsonNameAll(fuzzyQuery, benke));

	}
	public void Zhongzhi()
	{
		go1.gameObject.SetActive (false);
		go3.gameObject.SetActive (false);
		go4.gameObject.SetActive (true);

		InitData ();
		StopAllCoroutines ();
		for (int i = 0; i < allBooks.Count; i++) {
			if(allBooks[i].ToString().StartsWith("ZZ")){
				zhongzhi.Add(allBooks[i].ToString());
			}
		}
		StartCoroutine(DownloadJsonNameAll(fuzzyQuery, zhongzhi));
	}
	/// <summary>
	/// 初始化数据
	/// </summary>
	private void InitData(){
		// Resets index, the scroll bar and the grid so the next addGride call starts a fresh list
		// at the top. It does not touch the cached catalog or the category lists.
		index = 0;
		//滚动条置顶，清空列表,复位
		scrollBar.value = 0;
		RemoveGrid ();
		UIStatePlayer.instance.sBookShelfScrollView.scrollView.ResetPosition ();
		UIStatePlayer.instance.sBookShelfScrollView.grud.repositionNow = true;
		UIStatePlayer.instance.sBookShelfScrollView.grud.Reposition ();
	}
	//将数据添加到card列表中（精确查询）
	private IEnumerator DownloadJsonNameAll(string url,ArrayList list)
	{
		// The catalog is fetched here only once. Later clicks reuse configurations, whether it was
		// filled here or by DownloadJson.
		if (this.configurations == null) {
			//调用WWW API，发送请求
			WWWForm form = new WWWForm ();

			//以字段、值的方式发送数据
			form.AddField ("bookname", string.Empty);

			//发送请求
			WWW www = new WWW (url, form);
			yield return www;//等待服务器返回数据

			//判断是否请求到数据
			if (www.error == null) {
				//获取到的数据转化为集合
				Debug.Log (www.text);
				configurations = JsonMapper.ToObject<List<Configuration>> (www.text);
				//逆置列表
				if (configurations.Count > 1) {
					// Here the whole list is reversed, so the order differs from the one
					// DownloadJson produces.
					configurations.Reverse ();
				}
				if (configurations.Count == 0) {
					//界面提醒
					UIStatePlayer.instance.sPromptBox.Show ("没有搜索到图书！");
				}
			}
		}
		// Runs after a fetch, or at once when the catalog is cached.
		addGride (this.configurations,list);
	}
	//筛选
	public void addGride(List<Configuration> Configurations ,ArrayList list){
		// Replaces the shown set with the entries of Configurations whose bookname is in list,
		// keeping Configurations' order. For example, catalog [A, B, C] with list {C, A} shows A,
		// then C.
		scrollConfigurations.Clear ();
		// RemoveGrid also resets index and destroys the grid's children.
		RemoveGrid ();

		for (int i = 0; i < Configurations.Count; i++) {
			if (list.Contains (Configurations [i].bookname)) {
				scrollConfigurations.Add (Configurations [i]);
			}
		}


		//添加到网格组件中
		if (scrollConfigurations.Count == 0) {
			//界面提醒
			UIStatePlayer.instance.sPromptBox.Show ("没有搜索到图书！");
		}
		index = 0;
		// The filtered list is shown through the single-list overload below.
		addGride (scrollConfigurations);

	}
	//添加到网格组件中
	public void addGride(List<Configuration>Configurations )
	{

		//修改中心的size
		Vector3 size = bss.GetComponent<BoxCollider> ().size;

		// Collider width scales with screen width at 610 units per 782 pixels, so a
		// 1564-pixel-wide screen gives 1220.
		size.x = Screen.width / 782f * 610;
		// Collider height allows 210 units per entry plus one extra row: 10 entries give (10 + 1)
		// * 210 = 2310. Version entries are counted too.
		size.y = (Configurations.Count + 1) * 210;
		bss.GetComponent<BoxCollider> ().size = size;
		// With more than seven entries, a call made while index is below 7 places entries 0 to 6
		// and adds 7 to index. Each call after that places at most one more entry.
		if (Configurations.Count > 7)//当集合中的数据大于7时
		{
			//当界面上显示的内容小于数据集合大小时
			if (index < 7) {
				// A version entry within the first seven uses up a slot but creates no item.
				for (int i = 0; i < 7; i++) {
					index++;
					if (Configurations [i].bookname.StartsWith ("Banben_")) {
						// Substring(7) skips the seven-character "Banben_" prefix; int.Parse
						// throws if the rest is not an integer.
						versionNum = int.Parse (Configurations [i].bookname.Substring (7));
					} 
					if (!Configurations [i].bookname.StartsWith ("Banben_")) {
						//添加到列表框中(直接创建book的模型，添加到列表中，不用首先获取book的名称）
						Transform go = GameObject.Instantiate (Resources.Load ("BookItem") as GameObject).transform;
						go.name = Configurations [i].bookname;
						BookItem book = go.GetComponent<BookItem> ();

						//把影响book的参数设置好
						book.scene = Configurations [i].explains;

						book.scenename = Configurations [i].bookname;
						// versionnumber receives the entry's scrollx string.
						book.versionnumber = Configurations [i].scrollx;
						// The cover URL is imageurl followed by the entry's name. The image
						// arrives later through its own coroutine.
						StartCoroutine (downloadImage (imageurl + Configurations [i].name, book.texture));
						//将其设置为grid的子物体
						UIStatePlayer.instance.sBookShelfScrollView.grud.AddChild (go);

						//设置其大小
						go.transform.localScale = Vector3.one;

						//设置文件的地址
						book.sceneurl = Configurations [i].filepath;
					}
				}
			} else //当界面显示的内容大于等于数据集合大小
			{
				// Example: with 10 entries and index 7, index becomes 8 and end 8, so only entry 7
				// is placed. Once index reaches the count, end is clamped to Count and the loop
				// places nothing.
				index = index + 1;
				int end = index > Configurations.Count ? Configurations.Count : index;
				for (int i = index - 1; i < end; i++) {
					if (Configurations [i].bookname.StartsWith ("Banben_")) {
						versionNum = int.Parse (Configurations [i].bookname.Substring (7));
					} 
					if (!Configurations [i].bookname.StartsWith ("Banben_")) {
						//添加到列表框中(直接创建book的模型，添加到列表中，不用首先获取book的名称）
						Transform go = GameObject.Instantiate (Resources.Load ("BookItem") as GameObject).transform;
						go.name = Configurations [i].bookname;

						//获取子组件
						BookItem book = go.GetComponent<BookItem> ();

						//把影响book的参数设置好
						book.scene = Configurations [i].explains;

						book.scenename = Configurations [i].bookname;
						book.versionnumber = Configurations [i].scrollx;
						StartCoroutine (downloadImage (imageurl + Configurations [i].name, book.texture));

						//将其设置为grid的子物体
						UIStatePlayer.instance.sBookShelfScrollView.grud.AddChild (go);

						//设置其大小
						go.transform.localScale = Vector3.one;

						//设置文件的地址
						book.sceneurl = Configurations [i].filepath;

					}
				}
			}

		} else //当集合中的数据少于7
		{
			// With seven or fewer entries, every entry is placed in one call when index starts at
			// 0. Index then equals the count, so a repeated call places nothing until index is
			// reset.
			for (int i = 0; i < Configurations.Count; i++) {
				//创建model添加到网格中
				if (index < Configurations.Count) {
					if (Configurations [i].bookname.StartsWith ("Banben_")) {
						versionNum = int.Parse (Configurations [i].bookname.Substring (7));
					} 
					if (!Configurations [i].bookname.StartsWith ("Banben_")) {
						//添加到列表框中(直接创建book的模型，添加到列表中，不用首先获取book的名称）
						Transform go = GameObject.Instantiate (Resources.Load ("BookItem") as GameObject).transform;
						go.name = Configurations[i].bookname;
						BookItem book = go.GetComponent<BookItem> ();

						//把影响book的参数设置好
						book.scene = Configurations [i].explains;
						book.scenename = Configurations [i].bookname;
						book.versionnumber = Configurations [i].scrollx;
						StartCoroutine (downloadImage (imageurl + Configurations [i].name, book.texture));
						//将其设置为grid的子物体
						UIStatePlayer.instance.sBookShelfScrollView.grud.AddChild (go);

						//设置其大小
						go.transform.localScale = Vector3.one;

						//设置文件的地址
						book.sceneurl = Configurations [i].filepath;
					}

				}
				// index advances for every entry, version entries included.
				index++;
			}
		}

	}

	/// <summary>
	/// Opens a fixed site in the device's browser.
	/// </summary>
	public void Click_OpenUrl()
	{
		Application.OpenURL("http://www.publisher-site.example/");
	}
	public void Show()
	{
		// Resets placement, activates the shelf and starts the full catalog load.
		index = 0;
		this.gameObject.SetActive(true);
		DownImageAndScene ();
	}
	public void Hide()
	{
		// Clears the shelf, deactivates it and shows the home page in its place.
		InitData ();
		this.gameObject.SetActive(false);
		RemoveGrid();
		UIStatePlayer.instance.sHomePage.Show ();

	}
	void OnEnable()
	{
		// Each time the shelf is enabled, its grid is emptied and all sub-menus are hidden. The
		// catalog is reloaded only when the stored "flag" preference is 1.
		index = 0;
		scrollConfigurations.Clear ();
		RemoveGrid ();
		go1.gameObject.SetActive (false);
		go3.gameObject.SetActive (false);
		go4.gameObject.SetActive (false);
		//当在ar系统上打开图书ar系统时，如果有新的书架显示需要刷新图书列表
		//显示图书书架
		if (PlayerPrefs.GetInt("flag") == 1) {
			// Show reloads the catalog. Setting the preference back to 0 stops later enables from
			// reloading until it is set to 1 again.
			Show ();
			//刷新完毕后，将flag设置为组织屏幕刷新
			PlayerPrefs.SetInt ("flag", 0);
		}

	}

	// Use this for initialization
	void Start ()
	{
		// Seeds the category lists with fixed book names that carry no prefix. These match catalog
		// entries by exact name, alongside the prefixed names that the category buttons add.
		gaozhiJidian.Add ("Mechanical_Drawing_wcx");
		gaozhiJidian.Add ("MechanicalDrawingAndComputerGraphics");
		gaozhiJidian.Add ("InterchangeAndMeasurementTechnology");
		gaozhiJidian.Add ("EngineeringDrawing");
		gaozhiJidian.Add ("Engineeringdrawingandmapping");
		gaozhiJidian.Add ("MechanicalDrawingandMapping");
		gaozhiJidian.Add ("NCLatheProgrammingAndSkillTraining");
		gaozhiJidian.Add ("AutoCADPracticalCourse");
		gaozhiJidian.Add ("UGNX85ProjectCourse");
		gaozhiJidian.Add ("AutoCAD2012ExamplesOfMechanicalDrawingTutorial");
		gaozhiJidian.Add ("AutoCADMechanicalDrawingTrainingCourse");
		gaozhiJidian.Add ("NCMachineToolTrainingCourse");
		gaozhiJidian.Add ("ProgrammingAndImplementationOfNCMachiningProcess");
		gaozhiJidian.Add ("MachineryManufacturingTechnology");
		gaozhiJidian.Add ("Mechanicalbasisbeiyou");
		gaozhiJidian.Add ("Machinerymanufacturingbase");
		gaozhiJidian.Add ("AutoCAD2014BasicandApplicationTutorial");
		gaozhiJidian.Add ("Metalworkingtraining");
		gaozhiJidian.Add ("Mechanicaldesignbasis");
		gaozhiJidian.Add ("AutomotiveTransmissionSystemTestingAndMaintenanceBeiyou1");
		gaozhiJidian.Add ("MechanicalManufacturingFoundationGuofang");
		gaozhiJidian.Add ("TypicalPartsMachiningProcessDesignAndImplementationBeiyou");
		gaozhiJidian.Add ("ToleranceFitAndMeasurementTechnologyBeiyou");
		gaozhiJidian.Add ("ToleranceFitAndMeasurementTechnologyShiyoutuiguang");
		gaozhiJidian.Add ("SpecialProcessingTechnologyBeiyou");
		gaozhiJidian.Add ("MetalCuttingPrincipleAndToolBeiyou25");
		gaozhiJidian.Add ("HandToolPartsProcessingBeiyou");
		gaozhiJidian.Add ("CNCProgrammingTechnologyAndExamplesBeiyou39");
		gaozhiJidian.Add ("CNClatheprogrammingandoperationprojecttutorialshiyou");
		gaozhiJidian.Add ("CNCLatheProgrammingAndOperationBeiyou26");
		gaozhiJidian.Add ("CNCMachineToolPartsProcessingBeiyou");
		gaozhiJidian.Add ("CNCMillingMachineProgrammingandOperationProjectTutorialshiyou");
		gaozhiJidian.Add ("CNCMillingMachineProgrammingAndOperationBeiyou");
		gaozhiJidian.Add ("HydraulicAndPneumaticTechnologyBeiyou");
		gaozhiJidian.Add ("CNCMillingMachiningCenterProgrammingAndSkillsTrainingBeiyou");
		gaozhiJidian.Add ("CNCMachineToolsandApplicationsshiyou");
		gaozhiJidian.Add ("GeneralMachineToolPartsProcessingbeiyou");
		gaozhiJidian.Add ("TurnerTechnologyIntegrationTutorialbeiyou");
		gaozhiJidian.Add ("PlasticMoldingProcessAndMoldDesignBeiyou");
		gaozhiJidian.Add ("StampingAndPlasticFormingEquipmentBeiyou");
		gaozhiJidian.Add ("MoldManufacturingProcessBeiyou");
		gaozhiJidian.Add ("ColdStampingProcessAndMoldDesignBeiyou");
		gaozhiJidian.Add ("MoldDesignBasisBeiyou");


		gaozhiJianzhu.Add ("ArchitectureDrawing");
		gaozhiJianzhu.Add ("BuildingStructure");
		gaozhiJianzhu.Add ("BuildingStructureAndKnowledgeMap");
		gaozhiJianzhu.Add ("BuildingArchitecture");
		gaozhiJianzhu.Add ("MasonryStructureEngineeringConstruction");
		gaozhiJianzhu.Add ("Basicengineeringconstruction");
		gaozhiJianzhu.Add ("PracticalcourseofAutoCADarchitecturaldrawing");
		gaozhiJianzhu.Add ("Fittertraining");
		gaozhiJianzhu.Add ("FitterTrainingNorthernPost");



		gaozhiQiche.Add ("AutomobileMechanicalDrawing");
		gaozhiQiche.Add ("Automobilechassisconstructionandmaintenance");
		gaozhiQiche.Add ("AutomobileSteeringBrakingSystemDetectionandRepair");
		gaozhiQiche.Add ("Automotivemechanicaldrawing");
		gaozhiQiche.Add ("AutomotiveAutomaticTransmissionPrincipleAndMaintenance");
		gaozhiQiche.Add ("AutomotiveAirConditioningStructureAndMaintenanceBeiyou");
		gaozhiQiche.Add ("AutomotiveFaultDiagnosisTechnologyBeiyou");
		gaozhiQiche.Add ("CarCareAndMaintenanceBeiyou");
		gaozhiQiche.Add ("AutomotiveComfortAndSafetySystemOverhaulBeiyou");
		gaozhiQiche.Add ("AutomotiveComfortandSafetySystemTestingandRepairshiyou");
		gaozhiQiche.Add ("AutomotiveEngineFaultDiagnosisandRepairBeiyou");
		gaozhiQiche.Add ("AutomotiveEngineConstructionAndMaintenanceShiyou");
		gaozhiQiche.Add ("AutomotiveConstructionBeiyou");
		gaozhiQiche.Add ("AutomotivePartsManufacturingTechnologyshiyou");
		gaozhiQiche.Add ("CarUseAndMaintenanceBeiyou");
		gaozhiQiche.Add ("AutomotiveBodyDiagnosisAndRepairBeiyou");


		gaozhiDaoqiao.Add ("Theupperbridgeconstructiontechnology");
		gaozhiDaoqiao.Add ("Thelowerpartofbridgeconstructiontechnology");

		gaozhiChenggui.Add ("Urbanrailtransitstationequipment");

		gaozhiJianzhu.Add ("Architecturalmappingandknowledgemappetroleumuniversity");
		gaozhiJianzhu.Add ("High-risebuildingconstruction");
		gaozhiJianzhu.Add ("SoilMechanicsandFoundationsbeiyou");


		gaozhiJidian.Add ("Engineeringdrawingguofang");
		gaozhiJidian.Add ("Mechanicaldrawingandmappingzhongguoshiyou");
		gaozhiJidian.Add ("Mechanicaldrawingdefense");
		gaozhiJidian.Add ("Mechanicaldrawingdefense");
		gaozhiJidian.Add ("HydraulicTransmissionAndPneumaticTechnology");
		gaozhiJidian.Add ("Mechanicalbasisguofang");
		gaozhiJidian.Add ("AutoCAD2010StandardGuideforMechanicalDrawing");
		gaozhiJidian.Add ("MechanicalDrawingandProjectTraining");
		gaozhiJidian.Add ("AutoCAD2007BasicDrawingofMechanicalDrawing");
		gaozhiJidian.Add ("Mechanicaldesignbasisguofang");
		gaozhiJidian.Add ("MechanicalDesignBasisXijiaoda");
		gaozhiJidian.Add ("xianHydraulictransmissionandpneumatictechnology");
		gaozhiJidian.Add ("AutoCAD2014PracticalTutorialXijiaoda");
		gaozhiJidian.Add ("CNCMachinedPartsXijiaoda");
		gaozhiJidian.Add ("ProENGINEERChineseWildfire4BasicTutorialGuofang20");

		gaozhiQiche.Add ("AutomobileMechanicalDrawingshiyou");
		gaozhiQiche.Add ("ChassisConstructionandMaintenanceguofang");
		gaozhiQiche.Add ("AutomotiveMachineryFoundationShangjiaoda");
		gaozhiQiche.Add ("AutomotiveAirConditioningConstructionAndMaintenanceShiyou");
		gaozhiQiche.Add ("EngineSystemOverhaulShangjiaoda");
		gaozhiQiche.Add ("PrincipleAndOverhaulofAutomobileAutomaticTransmissionShangjiaoda");
		gaozhiQiche.Add ("AutomotiveEngineConstructionAndMaintenanceGuofang");
		gaozhiQiche.Add ("AutomotiveConstructionGuofang");


		benkeJixie.Add ("EngineeringDrawingTongji");
		benkeJixie.Add ("Paintinggeometryandmechanicaldrawing");
		benkeJixie.Add ("AutoCAD2017Basictutorial");
		benkeJixie.Add ("InterchangeabilityAndMeasurementTechnologyTongji");
		benkeJixie.Add ("HydraulicAndPneumaticTransmissionTongji");
		benkeJixie.Add ("MotorAndDragBasicsXijiaoda");
		benkeJixie.Add ("MechanicalEngineeringTestTechnologyXijiaoda");


		benkeTumu.Add ("Engineeringstructure");

		zhongzhiJixie.Add ("Mechanicaldrawingshaoxueshi");
		zhongzhiJixie.Add ("Mechanicaldrawingduoxueshi");
		zhongzhiJixie.Add ("Automotivemechanicalmapsecondary");
		zhongzhiJixie.Add ("MechanicalDrawingDuoxueshiShiyou");

		zhongzhiQiche.Add ("AutomotiveMachineryUnderstandingTongji");
		gaozhiQiche.Add ("IntroductionToAutomotiveZhongshiyou");
		benkeJixie.Add ("MechanicalEngineeringMaterialsTongji");
		gaozhiQiche.Add ("PureElectricVehicleFaultDiagnosisAndMaintenanceShiyou");
		gaozhiJidian.Add ("MechanicalCadcamTechnologyAndApplicationBeiyou");
		gaozhiQiche.Add ("AutomotiveEngineeringMaterialsShiyou");
		gaozhiQiche.Add ("AutomotiveCoatingTechnologyShiyou");
		gaozhiQiche.Add ("AutomobileEngineElectronicControlSystemOverhaulShiyou");

		gaozhiJidian.Add ("MachineToolFixtureDesign");

		gaozhiYishu.Add ("EnvironmentalArtDesignDrawingAndMappingAnhuiMeishu");







		//高职机电书籍加入到高职列表中
		gaozhi.AddRange(gaozhiJidian);
		//高职建筑书籍加入到高职列表中
		gaozhi.AddRange(gaozhiJianzhu);
		//高职汽车书籍加入到高职列表中
		gaozhi.AddRange(gaozhiQiche);
		//高职道桥与铁道书籍加入到高职列表中
		gaozhi.AddRange(gaozhiDaoqiao);
		//高职城规与管理书籍加入到高职列表中
		gaozhi.AddRange(gaozhiChenggui);
		//高职艺术工程书籍加入到高职列表中
		gaozhi.AddRange(gaozhiYishu);

		//中职机械书籍加入到中职列表中
		zhongzhi.AddRange(zhongzhiJixie);
		//中职汽车书籍加入到中职列表中
		zhongzhi.AddRange(zhongzhiQiche);
		//中职建筑书籍加入到中职列表中
		zhongzhi.AddRange(zhongzhiJianzhu);
		// Each middle-school sub-list is appended a second time; the repeats do not change the
		// membership tests in addGride.
		zhongzhi.AddRange(zhongzhiJianzhu);
		zhongzhi.AddRange(zhongzhiQiche);
		zhongzhi.AddRange(zhongzhiJixie);

		//本科土木书籍加入到本科列表中
		benke.AddRange(benkeTumu);
		//本科机械书籍加入到本科列表中
		benke.AddRange(benkeJixie);

		// These higher-vocational sub-lists are likewise appended again, with the same effect.
		gaozhi.AddRange(gaozhiJianzhu);
		//高职机电书籍加入到高职列表中
		gaozhi.AddRange(gaozhiJidian);
		//高职汽车书籍加入到高职列表中
		gaozhi.AddRange(gaozhiQiche);
		//高职城轨与管理书籍加入到高职列表中
		gaozhi.AddRange(gaozhiChenggui);
	}



}
