/*
 * Runs a sandwich assembly mat. Food that collides with the mat is checked against the building
 * rules, and each accepted piece is frozen, recorded and glided onto the next stack slot.
 * OnCollisionEnter does all of the checking and placement, and Update carries out the short glide
 * for the most recent piece. When a top bun lands on a stack that already holds cooked meat,
 * SandwichCheck starts: it bundles the pieces into one physics object, names it from its meat and
 * toppings, then resets the mat through ClearStuff. A topping dropped on a full stack, or a call
 * to ForceBurgerExplode, starts ExplodeBurger, which destroys the pieces and resets the same way.
 * Rejections show a popup chosen by progressManager's language string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using GameManagement;

/// <summary>
/// Expects stackPositions ordered from the bottom slot upward. Starting from stackIndex 0, slot 0
/// is never a glide target, because the index is raised before each glide begins.
/// </summary>
public class finalAssemblySystem : MonoBehaviour
{
	/// <summary>
	/// Set in Awake with no duplicate check, so when several mats exist, the last one to wake is
	/// the one reached through this field.
	/// </summary>
	public static finalAssemblySystem instance;

	/// <summary>
	/// Tutorial mats fire the onIngredientPlace events and run the extra topping scan on every
	/// topping drop.
	/// </summary>
	public bool tutorialBoard;
	/// <summary>
	/// The boss flags only change the name SandwichCheck gives a finished sandwich: the petey flag
	/// renames ham results and the charlie flag renames chicken results.
	/// </summary>
	public bool peteyBossBoard;
	public bool charlieBossBoard;//for the bosses only

	public bool hasTopBun;
	public bool hasBottomBun;
	/// <summary>
	/// Names of accepted pieces with the "(Clone)" suffix removed, re-sorted after each add. The
	/// topping scans match these names exactly, for example "Lettuce".
	/// </summary>
	[SerializeField] public List<string> ingredients;
	/// <summary>
	/// The accepted GameObjects in placement order. After a reset only a bottom bun can be accepted
	/// first, so index 0 is the bottom bun, and its position anchors the finished or exploded
	/// bundle.
	/// </summary>
	[HideInInspector][SerializeField] public List<GameObject> sandwichItems;
	/// <summary>
	/// Target transforms for the glide, indexed by stackIndex. Capacity checks compare against
	/// Length - 1 so that the incremented index still points inside the array.
	/// </summary>
	[SerializeField] private GameObject[] stackPositions;
	/// <summary>
	/// Counts the accepted pieces and doubles as the slot the latest piece glides to, since it is
	/// incremented before the glide starts.
	/// </summary>
	public int stackIndex;

	/// <summary>
	/// The piece from the latest collision handled while no glide was running. Update moves it
	/// while isLerp is true.
	/// </summary>
	public GameObject currentFoodItem;

	/// <summary>
	/// Indexes used below: 0 beef, 1 chicken, 2 ham, 3 explosion, 4 no meat, 5 evil. Every path
	/// therefore works only if the array holds at least six clips.
	/// </summary>
	[SerializeField] private AudioClip[] sandwichSounds;
	[SerializeField] private AudioSource sandwichSoundSource;
	/// <summary>
	/// At most one of these is set per sandwich, because the meat branch refuses a second cooked
	/// piece while any of them is true. Any one of them lets the top bun through.
	/// </summary>
	[Header("Sandwich Classification")]
	public bool isBurger, isChicken, isHam, isEvil;

	/// <summary>
	/// Set true by the topping scans in the two check coroutines and set false only by ClearStuff.
	/// They decide which "No ..." suffixes the finished sandwich name gets.
	/// </summary>
	[Header("Sandwich Ingredient Check")]
	public bool lettuce;
	public bool pickle, cheese, tomato, onion;

	/// <summary>
	/// isLerp both blocks new pieces and drives the glide in Update. lerpTimer is the time the
	/// glide has left, refilled to 0.15 seconds each time a glide ends.
	/// </summary>
	bool isLerp;
	float lerpTimer;

	/// <summary>
	/// Stops ExplodeBurger from being started twice. ExplodeBurger clears it itself 0.1 seconds
	/// after its reset; ClearStuff does not touch it.
	/// </summary>
	bool isExploding;

	/// <summary>
	/// Tutorial hooks: 0 fires on the bottom bun, 1 once all five toppings are present, 2 on cooked
	/// meat. A tutorial mat therefore needs at least three entries.
	/// </summary>
	public UnityEvent[] onIngredientPlace;





	void Awake()
	{
		// Assigned in Awake, so the reference exists before any Start method runs and other
		// scripts can look it up from their own Start.
		instance = this;

	}


	void Start()
	{
		// Same 0.15 second glide length that Update restores after each glide.
		lerpTimer = 0.15f;
	}

	// Update is called once per frame

	void Update()
	{
		// The glide runs for a fixed time rather than until the piece arrives. Until it ends,
		// OnCollisionEnter refuses every new piece.
		if (isLerp)
		{
			lerpTimer -= Time.deltaTime;
			// Eases toward the slot stackIndex already points at. For example, the first bottom
			// bun after a reset raised stackIndex from 0 to 1, so it glides to stackPositions[1].
			currentFoodItem.transform.position = Vector3.Slerp(currentFoodItem.transform.position, stackPositions[stackIndex].transform.position, Time.deltaTime * 25f);
			// Levels the piece to world identity rotation at the same rate as the position.
			currentFoodItem.transform.rotation = Quaternion.Slerp(currentFoodItem.transform.rotation, Quaternion.identity, Time.deltaTime * 25f);

			// At 60 frames per second each step covers about 42 percent (25/60) of the remaining
			// distance. The 0.15 seconds allow roughly nine frames, which leave under 1 percent,
			// so the piece ends almost exactly on its slot.
			if (lerpTimer <= 0f)
			{
				isLerp = false;
				lerpTimer = 0.15f;
			}
		}
	}





	/// <summary>
	/// Pieces are recognised by GameObject name and tag, so prefabs must keep those names; the
	/// checks accept each name with or without the "(Clone)" suffix Unity gives instances.
	/// </summary>
	void OnCollisionEnter(Collision c)
	{
		// During a glide, currentFoodItem must not change or Update would start moving a different
		// piece. Any contact in that window only gets the slow-down popup in the final else.
		if (isLerp == false)
		{
			currentFoodItem = c.transform.gameObject;
			// Hot dog buns only get a popup and are otherwise left alone.
			if (currentFoodItem.transform.name == "Hotdog Bun(Clone)" || currentFoodItem.transform.name == "Hotdog Bun")
			{
				// No default case, so a language not listed shows no popup. The same holds for
				// every language switch in this class.
				switch (progressManager.instance.language)
				{
					case "English":
						UtilityScript.ContextPopup("Happy-Dogs", "This assembly mat is for sandwiches only");
						break;

					case "Spanish":
						UtilityScript.ContextPopup("Perritos felices", "Aquí solo puedes preparar sándwiches");
						break;

					case "Portuguese":
						UtilityScript.ContextPopup("Happy-Dogs", "Esta estação de montagem é apenas para sanduíches");
						break;
					case "Russian":
						UtilityScript.ContextPopup("«Счастье-доги»", "Этот коврик только для сборки сэндвичей");
						break;

					case "French":
						UtilityScript.ContextPopup("Happy-Dogs", "Ce plan de travail est réservé pour les sandwichs !");
						break;
					case "Turkish":
						UtilityScript.ContextPopup("Happy-Dogs", "Bu birleşim altlığı yalnızca sandviçler için");
						break;

					case "Simplified Chinese":
						UtilityScript.ContextPopup("开心宝热狗", "此装配台仅限制作三明治");
						break;

					case "Traditional Chinese":
						UtilityScript.ContextPopup("Happy熱狗餐", "此食材是三明治專用！");
						break;

					case "Korean":
						UtilityScript.ContextPopup("해피도그", "샌드위치 전용입니다!");
						break;

					case "Japanese":
						UtilityScript.ContextPopup("Happyドッグ", "このマットはサンドイッチ作成専用です");
						break;
					case "German":
						UtilityScript.ContextPopup("Happy-Dogs", "Auf dieser Unterlage werden nur Sandwiches angerichtet");
						break;

					case "Italian":
						UtilityScript.ContextPopup("Happy-Dog", "Questo tappetino è solo per i sandwich!");
						break;

					case "Polish":
						UtilityScript.ContextPopup("Happy-Dogi", "Ta mata robocza jest przeznaczona tylko do kanapek");
						break;

				}
			}
			else
			{
				//if its a sandwich topping
				if (currentFoodItem.transform.tag == "Sandwich Topping")
				{
					//tutorial condition
					if (tutorialBoard)
					{
						// The scan waits 0.6 seconds first. By then this piece, if it is accepted
						// below, is already in ingredients, so the scan counts it.
						StartCoroutine(TutorialIngredientCheck());

					}



					//if its a bottomBun
					if (currentFoodItem.transform.name == "BottomBun(Clone)" || currentFoodItem.transform.name == "BottomBun")
					{
						// Only one bottom bun per sandwich is allowed; a second one gets a popup
						// and is left untouched.
						if (hasBottomBun == false)
						{
							// The placement steps shared by every accepted piece: remove the box
							// collider, strip the clone suffix so the name checks match, freeze
							// the body so physics does not fight the glide, record the piece, then
							// raise stackIndex and start the glide.
							Destroy(currentFoodItem.transform.GetComponent<BoxCollider>());
							hasBottomBun = true;
							string s = currentFoodItem.transform.name.Replace("(Clone)", "");
							currentFoodItem.transform.name = s;

							Rigidbody rb = currentFoodItem.transform.GetComponent<Rigidbody>();
							rb.isKinematic = true;
							rb.useGravity = false;
							ingredients.Add(currentFoodItem.name);
							ingredients.Sort();
							sandwichItems.Add(currentFoodItem);
							isLerp = true;
							stackIndex++;


							//if its a tutorial board 
							if (tutorialBoard)
							{
								onIngredientPlace[0].Invoke();
							}
						}
						else
						{
							switch (progressManager.instance.language)
							{
								case "English":
									UtilityScript.ContextPopup("Sandwich Assembly", "You already have a bottom bun!");
									break;

								case "Spanish":
									UtilityScript.ContextPopup("Preparación de sándwich", "Ya tienes la mitad inferior de un panecillo.");
									break;

								case "Portuguese":
									UtilityScript.ContextPopup("Montagem de sanduíche", "Você já tem a parte de baixo do pão!");
									break;
								case "Russian":
									UtilityScript.ContextPopup("Сборка сэндвича", "У вас уже есть нижняя часть булочки!");
									break;

								case "French":
									UtilityScript.ContextPopup("Assemblage de sandwich", "Tu as déjà un pain du dessous");
									break;
								case "Turkish":
									UtilityScript.ContextPopup("Sandviç Birleşimi", "Zaten bir alt ekmeğin var!");
									break;

								case "Simplified Chinese":
									UtilityScript.ContextPopup("制作三明治", "已经放好底层面包了！");
									break;

								case "Traditional Chinese":
									UtilityScript.ContextPopup("製作三明治餐", "你已經有一個下層漢堡麵包了！");
									break;

								case "Korean":
									UtilityScript.ContextPopup("샌드위치 조립", "이미 아래쪽 번이 있습니다!");
									break;

								case "Japanese":
									UtilityScript.ContextPopup("サンドイッチの作成", "パンはもう持っています！");
									break;

								case "Italian":
									UtilityScript.ContextPopup("Preparazione sandwich", "Hai già un panino di fondo!");
									break;
								case "German":
									UtilityScript.ContextPopup("Sandwich anrichten", "Die untere Brötchenhälfte liegt schon da!");
									break;

								case "Polish":
									UtilityScript.ContextPopup("Przygotowanie kanapek", "Masz już dolną bułkę!");
									break;

							}
						}


					}
					//if its not a bottom bun
					else
					{
						//if theres a bottom bun
						if (hasBottomBun == true)
						{
							//if its a top bun
							if (currentFoodItem.transform.name == "TopBun(Clone)" || currentFoodItem.transform.name == "TopBun")
							{
								//if there is a piece of meat on the sandwich
								if ((isBurger || isChicken || isHam || isEvil) && stackIndex < stackPositions.Length - 1)
								{
									// Top bun accepted: same placement steps as the other pieces,
									// after which SandwichCheck completes the sandwich.
									Destroy(currentFoodItem.transform.GetComponent<BoxCollider>());
									string s = currentFoodItem.transform.name.Replace("(Clone)", "");
									currentFoodItem.transform.name = s;

									Rigidbody rb = currentFoodItem.transform.GetComponent<Rigidbody>();
									rb.isKinematic = true;
									rb.useGravity = false;
									ingredients.Add(currentFoodItem.name);
									ingredients.Sort();
									sandwichItems.Add(currentFoodItem);
									isLerp = true;
									stackIndex++;
									// SandwichCheck waits 0.6 seconds, longer than the 0.15 second
									// glide, so the top bun sits on its slot before everything is
									// bundled.
									StartCoroutine(SandwichCheck());

								}
								//if not, error message
								else if (!(isBurger || isChicken || isHam || isEvil))
								{
									// This popup covers a stack with no meat. Meat present on a
									// full stack matches neither branch, so in that case the top
									// bun is ignored with no message.
									switch (progressManager.instance.language)
									{
										case "English":
											UtilityScript.ContextPopup("Sandwich Assembly", "You need a cooked piece of protein!");
											break;

										case "Spanish":
											UtilityScript.ContextPopup("Preparación de sándwich", "Necesitas algo de proteína cocinada.");
											break;

										case "Portuguese":
											UtilityScript.ContextPopup("Montagem de sanduíche", "Você precisa de um pedaço de proteína pronto!");
											break;
										case "Russian":
											UtilityScript.ContextPopup("Сборка сэндвича", "Нужен приготовленный кусок мяса!");
											break;

										case "French":
											UtilityScript.ContextPopup("Assemblage de sandwich", "Il te faut des protéines cuites\u00A0!");
											break;
										case "Turkish":
											UtilityScript.ContextPopup("Sandviç Birleşimi", "Pişirilmiş bir protein parçasına ihtiyacın var!");
											break;

										case "Simplified Chinese":
											UtilityScript.ContextPopup("制作三明治", "需要放一块做熟了的肉！");
											break;

										case "Traditional Chinese":
											UtilityScript.ContextPopup("製作三明治餐", "你需要一塊烹製完成的蛋白質！");
											break;

										case "Korean":
											UtilityScript.ContextPopup("샌드위치 조립", "익힌 육류가 필요합니다!");
											break;

										case "Japanese":
											UtilityScript.ContextPopup("サンドイッチの作成", "調理済みのたんぱく質が必要です！");
											break;

										case "Italian":
											UtilityScript.ContextPopup("Preparazione sandwich", "Hai bisogno di un pezzo di proteine cotto!");
											break;
										case "German":
											UtilityScript.ContextPopup("Sandwich anrichten", "Du brauchst eine gebratene Fleischeinlage!");
											break;

										case "Polish":
											UtilityScript.ContextPopup("Przygotowanie kanapek", "Musisz mieć przyrządzony kawałek białka!");
											break;

									}

								}
							}
							//if its not a top bun
							else
							{
								//if there is still room on the stack
								if (stackIndex < stackPositions.Length - 1)
								{
									// Any other topping just stacks while a slot remains. With
									// eight slots, that means while stackIndex is at most 6, so
									// the glide target reaches at most index 7.
									Destroy(currentFoodItem.transform.GetComponent<BoxCollider>());
									string s = currentFoodItem.transform.name.Replace("(Clone)", "");
									currentFoodItem.transform.name = s;

									Rigidbody rb = currentFoodItem.transform.GetComponent<Rigidbody>();
									rb.isKinematic = true;
									rb.useGravity = false;
									ingredients.Add(currentFoodItem.name);
									ingredients.Sort();
									sandwichItems.Add(currentFoodItem);
									isLerp = true;
									stackIndex++;

								}
								//if the stack is full
								else
								{
									//if isnt exploding
									if (isExploding == false)
									{
										// A topping dropped on a full stack blows the sandwich up.
										// isExploding keeps further drops during the one-second
										// wait from starting the explosion again.
										isExploding = true;

										switch (progressManager.instance.language)
										{
											case "English":
												UtilityScript.ContextPopup("Sandwich Assembly", "Your sandwich is too big!");
												break;

											case "Spanish":
												UtilityScript.ContextPopup("Preparación de sándwich", "¡El sándwich es demasiado grande!");
												break;

											case "Portuguese":
												UtilityScript.ContextPopup("Montagem de sanduíche", "Seu sanduíche é grande demais!");
												break;
											case "Russian":
												UtilityScript.ContextPopup("Сборка сэндвича", "Ваш сэндвич слишком большой!");
												break;

											case "French":
												UtilityScript.ContextPopup("Assemblage de sandwich", "Ton sandwich est trop gros\u00A0!");
												break;
											case "Turkish":
												UtilityScript.ContextPopup("Sandviç Birleşimi", "Sandviçin çok büyük!");
												break;

											case "Simplified Chinese":
												UtilityScript.ContextPopup("制作三明治", "三明治太大了！");
												break;

											case "Traditional Chinese":
												UtilityScript.ContextPopup("製作三明治餐", "你的三明治太大了！");
												break;

											case "Korean":
												UtilityScript.ContextPopup("샌드위치 조립", "샌드위치가 너무 큽니다!");
												break;

											case "Japanese":
												UtilityScript.ContextPopup("サンドイッチの作成", "サンドイッチが大きすぎます");
												break;

											case "Italian":
												UtilityScript.ContextPopup("Preparazione sandwich", "Il tuo sandwich è troppo grande!");
												break;
											case "German":
												UtilityScript.ContextPopup("Sandwich anrichten", "Dein Sandwich ist zu groß!");
												break;

											case "Polish":
												UtilityScript.ContextPopup("Przygotowanie kanapek", "Twoja kanapka jest za duża!");
												break;

										}
										StartCoroutine(ExplodeBurger());
									}

								}
							}
						}
						else
						{
							// Any piece other than a bottom bun, dropped before a bottom bun is
							// down, gets this popup.
							switch (progressManager.instance.language)
							{
								case "English":
									UtilityScript.ContextPopup("Sandwich Assembly", "You need to start with a bottom bun!");
									break;

								case "Spanish":
									UtilityScript.ContextPopup("Preparación de sándwich", "Empieza con la mitad inferior de un panecillo.");
									break;

								case "Portuguese":
									UtilityScript.ContextPopup("Montagem de sanduíche", "Você precisa começar com a parte de baixo do pão!");
									break;
								case "Russian":
									UtilityScript.ContextPopup("Сборка сэндвича", "Начинать нужно с нижней части булочки!");
									break;

								case "French":
									UtilityScript.ContextPopup("Assemblage de sandwich", "Tu dois commencer par le pain du dessous\u00A0!");
									break;
								case "Turkish":
									UtilityScript.ContextPopup("Sandviç Birleşimi", "Bir alt ekmek ile başlaman gerek!");
									break;

								case "Simplified Chinese":
									UtilityScript.ContextPopup("制作三明治", "先放一块底层面包！");
									break;

								case "Traditional Chinese":
									UtilityScript.ContextPopup("製作三明治餐", "你需要先準備一個下層漢堡麵包！");
									break;

								case "Korean":
									UtilityScript.ContextPopup("샌드위치 조립", "우선 아래쪽 번을 놓으세요!");
									break;

								case "Japanese":
									UtilityScript.ContextPopup("サンドイッチの作成", "まずは下のパンをおいてください");
									break;

								case "Italian":
									UtilityScript.ContextPopup("Preparazione sandwich", "Devi iniziare con un panino di fondo!");
									break;
								case "German":
									UtilityScript.ContextPopup("Sandwich anrichten", "Fang mit der unteren Brötchenhälfte an!");
									break;

								case "Polish":
									UtilityScript.ContextPopup("Przygotowanie kanapek", "Musisz zacząć od dolnej bułki!");
									break;
							}

						}
					}

				}
				//if its meat
				if (currentFoodItem.transform.tag == "Meat")
				{
					// Meat is handled by tag, separately from toppings. Its cook level decides
					// between placing it and showing one of three popups; any other level does
					// nothing.
					cook_BurgerScript cs = currentFoodItem.transform.GetComponent<cook_BurgerScript>();

					//if its cooked meat
					if (cs.level == cook_BurgerScript.CookLevel.cooked)
					{
						// Cooked meat dropped without a bottom bun, or on a full stack, is ignored, with no popup.
						if (hasBottomBun && stackIndex < stackPositions.Length - 1)
						{


							// Only the first cooked piece is placed. The flag for its meat type
							// later lets the top bun through and chooses the sandwich name and
							// sound.
							if (isBurger == false && isChicken == false && isHam == false && isEvil == false)
							{
								if (cs.meatType == cook_BurgerScript.MeatType.beef)
								{
									isBurger = true;
								}
								if (cs.meatType == cook_BurgerScript.MeatType.chicken)
								{
									isChicken = true;
								}
								if (cs.meatType == cook_BurgerScript.MeatType.ham)
								{
									isHam = true;
								}
								if (cs.meatType == cook_BurgerScript.MeatType.evil)
								{
									isEvil = true;
								}

								Destroy(currentFoodItem.transform.GetComponent<BoxCollider>());
								string s = currentFoodItem.transform.name.Replace("(Clone)", "");
								currentFoodItem.transform.name = s;
								// onCookSurface is cleared before the cook_BurgerScript is
								// destroyed below; the level and meat type have already been read
								// from it.
								cs.onCookSurface = false;

								Rigidbody rb = currentFoodItem.transform.GetComponent<Rigidbody>();
								rb.isKinematic = true;
								rb.useGravity = false;
								Destroy(cs);
								ingredients.Add(currentFoodItem.name);
								ingredients.Sort();
								sandwichItems.Add(currentFoodItem);
								isLerp = true;
								stackIndex++;

								//tut board meat place down
								if (tutorialBoard)
								{
									// Tutorial step for placing cooked meat.
									onIngredientPlace[2].Invoke();

								}


							}
							//error message for a second piece of meat
							else
							{
								switch (progressManager.instance.language)
								{
									case "English":
										UtilityScript.ContextPopup("Sandwich Assembly", "You already have a piece of meat on the sandwich!");
										break;

									case "Spanish":
										UtilityScript.ContextPopup("Preparación de sándwich", "Ya tienes un trozo de carne.");
										break;

									case "Portuguese":
										UtilityScript.ContextPopup("Montagem de sanduíche", "Você já tem uma carne no sanduíche");
										break;
									case "Russian":
										UtilityScript.ContextPopup("Сборка сэндвича", "На сэндвиче уже есть кусок мяса.");
										break;

									case "French":
										UtilityScript.ContextPopup("Assemblage de sandwich", "Il y a déjà de la viande dans ton sandwich\u00A0!");
										break;
									case "Turkish":
										UtilityScript.ContextPopup("Sandviç Birleşimi", "Sandviçin üzerinde zaten bir parça etin var");
										break;

									case "Simplified Chinese":
										UtilityScript.ContextPopup("制作三明治", "三明治上已经有肉了");
										break;

									case "Traditional Chinese":
										UtilityScript.ContextPopup("製作三明治餐", "你已經放一塊肉在三明治上了");
										break;

									case "Korean":
										UtilityScript.ContextPopup("샌드위치 조립", "이미 샌드위치에 고기가 있습니다!");
										break;

									case "Japanese":
										UtilityScript.ContextPopup("サンドイッチの作成", "肉はもう持っています！");
										break;

									case "Italian":
										UtilityScript.ContextPopup("Preparazione sandwich", "Hai già un pezzo di carne sul sandwich");
										break;
									case "German":
										UtilityScript.ContextPopup("Sandwich anrichten", "Du hast schon ein Stück Fleisch auf dem Sandwich.");
										break;

									case "Polish":
										UtilityScript.ContextPopup("Przygotowanie kanapek", "Na tej kanapce jest już kawałek mięsa.");
										break;

								}

							}
						}
					}
					else if (cs.level == cook_BurgerScript.CookLevel.burnt)
					{
						// Burnt meat gets a popup and is not otherwise changed.
						switch (progressManager.instance.language)
						{
							case "English":
								UtilityScript.ContextPopup("Burnt Food", "It's burnt to a crisp! Ew!");
								break;

							case "Spanish":
								UtilityScript.ContextPopup("Comida quemada", "¡Lo has quemado! ¡Esto no hay quien se lo coma!");
								break;

							case "Portuguese":
								UtilityScript.ContextPopup("Comida queimada", "Queimou feito carvão! Eita!");
								break;
							case "Russian":
								UtilityScript.ContextPopup("Сгоревшая еда", "Сгорело дотла! Ну и гадость!");
								break;

							case "French":
								UtilityScript.ContextPopup("Nourriture brûlée", "C'est un vrai bloc de charbon\u00A0! Beurk\u00A0!");
								break;
							case "Turkish":
								UtilityScript.ContextPopup("Yanmış Yemek", "Bu kıtır kıtır yanmış! Iğh!");
								break;

							case "Simplified Chinese":
								UtilityScript.ContextPopup("食物烧焦", "彻底糊了！怎么吃啊！");
								break;

							case "Traditional Chinese":
								UtilityScript.ContextPopup("燒焦的食物", "焦到脆化了！噁心！");
								break;

							case "Korean":
								UtilityScript.ContextPopup("탄 음식", "완전히 태워먹었습니다! 우웩!");
								break;

							case "Japanese":
								UtilityScript.ContextPopup("焦げた肉", "真っ黒に焦げています！ゲーッ");
								break;

							case "Italian":
								UtilityScript.ContextPopup("Cibo bruciato", "È carbonizzato! Che schifo!");
								break;
							case "German":
								UtilityScript.ContextPopup("Verbranntes Essen", "Das ist komplett verbrannt! Igitt!");
								break;

							case "Polish":
								UtilityScript.ContextPopup("Spalone jedzenie", "Spalone na wiór! Fu!");
								break;

						}
					}
					else if (cs.level == cook_BurgerScript.CookLevel.molded)
					{
						// Spoiled meat gets a popup and is not otherwise changed.
						switch (progressManager.instance.language)
						{
							case "English":
								UtilityScript.ContextPopup("Spoiled Meat", "The meat is spoiled! Yuck!");
								break;

							case "Spanish":
								UtilityScript.ContextPopup("Carne podrida", "Esto tiene moho. ¡Qué asco!");
								break;

							case "Portuguese":
								UtilityScript.ContextPopup("Carne vencida", "A carne passou da validade! Eca!");
								break;
							case "Russian":
								UtilityScript.ContextPopup("Испорченное мясо", "Мясо испорчено! Ну и гадость!");
								break;

							case "French":
								UtilityScript.ContextPopup("Viande avariée", "Cette viande est avariée\u00A0! Beurk\u00A0!");
								break;
							case "Turkish":
								UtilityScript.ContextPopup("Bozuk Et", "Et bozulmuş! Öğk!");
								break;

							case "Simplified Chinese":
								UtilityScript.ContextPopup("肉品变质", "这块肉坏了！好恶心！");
								break;

							case "Traditional Chinese":
								UtilityScript.ContextPopup("壞掉的肉", "這塊肉壞掉了！好噁！");
								break;

							case "Korean":
								UtilityScript.ContextPopup("상한 고기", "고기가 상했습니다! 웩!");
								break;

							case "Japanese":
								UtilityScript.ContextPopup("腐った肉", "この肉は腐っています！オェーッ");
								break;

							case "Italian":
								UtilityScript.ContextPopup("Carne avariata", "La carne è avariata! Che schifo!");
								break;
							case "German":
								UtilityScript.ContextPopup("Verdorbenes Fleisch", "Das Fleisch ist vergammelt! Bäh!");
								break;

							case "Polish":
								UtilityScript.ContextPopup("Zepsute mięso", "To mięso się zepsuło! Paskudztwo!");
								break;

						}
					}
					else if (cs.level == cook_BurgerScript.CookLevel.raw)
					{
						// Raw meat gets a popup and is not otherwise changed.
						switch (progressManager.instance.language)
						{
							case "English":
								UtilityScript.ContextPopup("It's Bloody Raw!", "Nobody likes raw meat!");
								break;

							case "Spanish":
								UtilityScript.ContextPopup("Carne cruda", "¡A nadie le gusta la carne cruda!");
								break;

							case "Portuguese":
								UtilityScript.ContextPopup("Boi berrando!", "Ninguém gosta de carne crua!");
								break;
							case "Russian":
								UtilityScript.ContextPopup("Сырое с кровью!", "Никто не любит сырое мясо!");
								break;

							case "French":
								UtilityScript.ContextPopup("Ce n'est pas cuit\u00A0!", "Personne n'aime la viande crue");
								break;
							case "Turkish":
								UtilityScript.ContextPopup("Çipçiğ!", "Hiç kimse çiğ et sevmez!");
								break;

							case "Simplified Chinese":
								UtilityScript.ContextPopup("生的！", "没人喜欢吃生肉！");
								break;

							case "Traditional Chinese":
								UtilityScript.ContextPopup("生到爆！", "沒人喜歡生肉！");
								break;

							case "Korean":
								UtilityScript.ContextPopup("안 익었습니다!", "날고기는 누구나 싫어합니다!");
								break;

							case "Japanese":
								UtilityScript.ContextPopup("生肉", "生肉なんて誰も食べません！");
								break;

							case "Italian":
								UtilityScript.ContextPopup("È cruda!", "A nessuno piace la carne cruda!");
								break;
							case "German":
								UtilityScript.ContextPopup("Nicht durchgegart", "Wer isst denn bitte rohes Fleisch?!");
								break;

							case "Polish":
								UtilityScript.ContextPopup("To surowe mięso krwawi!", "Nikt nie lubi surowego mięsa!");
								break;

						}
					}

				}
			}

		}
		else
		{
			// Reached for every contact during a glide, whatever the object is.
			switch (progressManager.instance.language)
			{
				case "English":
					UtilityScript.ContextPopup("Efficiency is Key", "One thing at a time! Slow down!");
					break;

				case "Spanish":
					UtilityScript.ContextPopup("Eficiencia", "Ve despacio y haz las cosas de una en una.");
					break;

				case "Portuguese":
					UtilityScript.ContextPopup("Eficiência é crucial", "Uma coisa de cada vez, vá devagar!");
					break;
				case "Russian":
					UtilityScript.ContextPopup("Эффективность\u00A0— это главное", "Одно дело за раз, не спешите!");
					break;

				case "French":
					UtilityScript.ContextPopup("L'efficacité d'abord", "Une chose à la fois, va moins vite\u00A0!");
					break;
				case "Turkish":
					UtilityScript.ContextPopup("Verim anahtardır", "Tek seferde tek bir şey, yavaşla!");
					break;

				case "Simplified Chinese":
					UtilityScript.ContextPopup("效率为王", "慢点来，一步一个脚印！");
					break;

				case "Traditional Chinese":
					UtilityScript.ContextPopup("效率是關鍵", "一次做好一件事，慢慢來！");
					break;

				case "Korean":
					UtilityScript.ContextPopup("효율", "천천히 하나씩 하세요!");
					break;

				case "Japanese":
					UtilityScript.ContextPopup("効率的に！", "タスクはひとつひとつこなしましょう");
					break;

				case "Italian":
					UtilityScript.ContextPopup("L'efficienza è fondamentale", "Rallenta, una cosa alla volta!");
					break;
				case "German":
					UtilityScript.ContextPopup("Konzentriere dich auf Effizienz", "Nur die Ruhe, eines nach dem anderen.");
					break;

				case "Polish":
					UtilityScript.ContextPopup("Liczy się wydajność", "Rób jedną rzecz naraz, zwolnij!");
					break;

			}
		}
	}


	/// <summary>
	/// After 0.6 seconds, scans a sorted copy of ingredients for the five topping names and sets
	/// each flag it finds. A flag is never set false here, so a topping stays counted until
	/// ClearStuff. Event 1 fires on every scan that finds all five.
	/// </summary>
	IEnumerator TutorialIngredientCheck()
	{
		yield return new WaitForSeconds(0.6f);
		List<string> tempArray = new List<string>();
		foreach (string sa in ingredients)
		{
			tempArray.Add(sa);
		}
		tempArray.Sort();
		for (int i = 0; i < tempArray.Count; i++)
		{
			if (tempArray[i] == "Lettuce")
			{
				lettuce = true;
			}
			if (tempArray[i] == "Pickle")
			{
				pickle = true;
			}
			if (tempArray[i] == "Cheese")
			{
				cheese = true;
			}
			if (tempArray[i] == "Tomato")
			{
				tomato = true;
			}
			if (tempArray[i] == "Onion")
			{
				onion = true;
			}
		}
		// All five toppings are required, and the meat and buns play no part in this test.
		if (lettuce && pickle && tomato && onion && cheese)
		{
			onIngredientPlace[1].Invoke();
		}
	}
	/// <summary>
	/// Runs once the top bun is placed. It repeats the topping scan, bundles the stacked pieces
	/// into one falling object, names it, plays the matching sound, spawns particles, resets the
	/// mat and counts the sandwich.
	/// </summary>
	IEnumerator SandwichCheck()
	{
		yield return new WaitForSeconds(0.6f);
		List<string> tempArray = new List<string>();
		foreach (string sa in ingredients)
		{
			tempArray.Add(sa);
		}
		tempArray.Sort();
		for (int i = 0; i < tempArray.Count; i++)
		{
			if (tempArray[i] == "Lettuce")
			{
				lettuce = true;
			}
			if (tempArray[i] == "Pickle")
			{
				pickle = true;
			}
			if (tempArray[i] == "Cheese")
			{
				cheese = true;
			}
			if (tempArray[i] == "Tomato")
			{
				tomato = true;
			}
			if (tempArray[i] == "Onion")
			{
				onion = true;
			}
		}
		// The new parent is placed at the bottom bun. Setting transform.parent keeps the
		// children's world positions, so the stack does not jump.
		GameObject g = new GameObject("Sandwich");
		g.transform.position = sandwichItems[0].transform.position;
		foreach (GameObject go in sandwichItems)
		{
			go.transform.parent = g.transform;
		}
		// The box is 0.2 on each side, raised 0.01 per piece above the first. For example, a
		// five-piece sandwich has stackIndex 5, giving a centre at y = (5 - 1) / 100 = 0.04.
		BoxCollider bc = g.transform.gameObject.AddComponent<BoxCollider>();
		bc.size = new Vector3(0.2f, 0.2f, 0.2f);
		float f = stackIndex - 1;
		f = f / 100;
		Vector3 v = new Vector3(0, f, 0);
		bc.center = v;

		// The bundle becomes a normal falling body and is popped upward by an impulse of 2 along
		// world up.
		Rigidbody rb = g.transform.gameObject.AddComponent<Rigidbody>();
		rb.useGravity = true;
		rb.isKinematic = false;
		g.transform.tag = "Finished Food Item";
		rb.AddForce(Vector3.up * 2, ForceMode.Impulse);
		g.transform.gameObject.AddComponent<standaloneICrosshairScript>();
		//determine the sandwich type to give proper name and sound effect
		if (isBurger)
		{
			// Name and sound follow the first meat flag that is true, checked in the order beef,
			// chicken, ham, evil. The boss flags then rename chicken or ham results.
			g.transform.name = "Happys Deluxe";
			AudioSource.PlayClipAtPoint(sandwichSounds[0], transform.position, 0.45f);
		}
		else if (isChicken)
		{
			g.transform.name = "Fantastic Fowl Sandwich";
			AudioSource.PlayClipAtPoint(sandwichSounds[1], transform.position, 0.45f);
			if (charlieBossBoard)
			{
				g.transform.name = "Evil Deluxe";
			}

		}
		else if (isHam)
		{
			g.transform.name = "Poppin Pork Sandwich";
			AudioSource.PlayClipAtPoint(sandwichSounds[2], transform.position, 0.45f);
			if (peteyBossBoard)
			{
				g.transform.name = "Evil Pork";
			}
		}
		else if (isEvil)
		{
			g.transform.name = "Evil Deluxe";
			AudioSource.PlayClipAtPoint(sandwichSounds[5], transform.position, 0.45f);
		}
		else
		{
			// Reached only when no meat flag is set by the time the 0.6 second wait ends.
			g.transform.name = "Weird Sandwich";
			AudioSource.PlayClipAtPoint(sandwichSounds[4], transform.position, 0.45f);
		}
		// Missing toppings are appended in the fixed order lettuce, pickle, cheese, tomato, onion.
		// For example, a ham sandwich with only lettuce and cheese ends in " No Pickle No Tomato
		// No Onion".
		if (lettuce == false)
		{
			g.transform.name += " No Lettuce";
		}
		if (pickle == false)
		{
			g.transform.name += " No Pickle";
		}
		if (cheese == false)
		{
			g.transform.name += " No Cheese";
		}
		if (tomato == false)
		{
			g.transform.name += " No Tomato";
		}
		if (onion == false)
		{
			g.transform.name += " No Onion";
		}
		//adds a completion particle effect
		Instantiate(Resources.Load("Particles/Food Completion"), g.transform.position + Vector3.up * 0.25f, Quaternion.Euler(0f, 0f, 0f));



		// The reset comes after the name is built from the flags and the pieces are reparented.
		// The pieces themselves stay alive as children of the bundle; only the lists drop them.
		ClearStuff();
		if (tutorialBoard)
		{
			// Advances the tutorial only while hasCooked is false.
			if (tutorialManager.instance.hasCooked == false)
			{
				tutorialManager.instance.IncrementTutorial();
			}
		}
		// Only finished sandwiches are counted here; ExplodeBurger does not increment this
		// counter.
		progressManager.instance.sandwichesMade++;

	}

	/// <summary>
	/// Returns the mat to its empty state without touching any GameObject. isLerp, lerpTimer,
	/// currentFoodItem and isExploding keep their current values.
	/// </summary>
	void ClearStuff()//clears the lists and the bools (so bottom bun is removed and ready for another sandwich
	{
		ingredients.Clear();
		sandwichItems.Clear();
		lettuce = false;
		pickle = false;
		cheese = false;
		onion = false;
		tomato = false;

		hasBottomBun = false;
		hasTopBun = false;

		isBurger = false;
		isChicken = false;
		isHam = false;
		isEvil = false;

		// With stackIndex back at 0, the next bottom bun glides to stackPositions[1] again.
		stackIndex = 0;

	}

	/// <summary>
	/// Public entry for an external restart control. It explodes the current stack only when a
	/// bottom bun is down and no explosion is running; otherwise it shows a popup explaining the
	/// control.
	/// </summary>
	public void ForceBurgerExplode()
	{
		if (isExploding == false && hasBottomBun == true)
		{
			isExploding = true;
			StartCoroutine(ExplodeBurger());
		}
		else
		{
			switch (progressManager.instance.language)
			{
				case "English":
					UtilityScript.ContextPopup("Restart Lever", "This lever is for restarting sandwich orders");
					break;

				case "Spanish":
					UtilityScript.ContextPopup("Reinicio", "Esta palanca sirve para volver a empezar un pedido.");
					break;

				case "Portuguese":
					UtilityScript.ContextPopup("Alavanca de reiniciar", "Esta alavanca reinicia os pedidos de sanduíches");
					break;
				case "Russian":
					UtilityScript.ContextPopup("Кнопка перезапуска", "Это рычаг для перезапуска заказов на сэндвичи.");
					break;

				case "French":
					UtilityScript.ContextPopup("Levier de redémarrage", "Ce levier sert à relancer les commandes de sandwich");
					break;
				case "Turkish":
					UtilityScript.ContextPopup("Tekrar Başlatma Kolu", "Bu kol, sandviç siparişlerini tekrar başlatmak için");
					break;

				case "Simplified Chinese":
					UtilityScript.ContextPopup("重启拉杆", "扳动此拉杆即可重启三明治订单");
					break;

				case "Traditional Chinese":
					UtilityScript.ContextPopup("重啟拉桿", "此控制桿是用於重啟三明治點單");
					break;

				case "Korean":
					UtilityScript.ContextPopup("재시작 버튼", "샌드위치 주문을 재시작하는 레버입니다.");
					break;

				case "Japanese":
					UtilityScript.ContextPopup("リスタートレバー", "サンドイッチの注文をやりなおす");
					break;

				case "Italian":
					UtilityScript.ContextPopup("Leva di riavvio", "Questa leva serve per riavviare gli ordini dei sandwich");
					break;
				case "German":
					UtilityScript.ContextPopup("Neustart-Knopf", "Dieser Hebel startet Sandwich-Bestellungen neu.");
					break;

				case "Polish":
					UtilityScript.ContextPopup("Dźwignia restartu", "Ta dźwignia służy do restartu zamówień na kanapki.");

					break;
			}
		}


	}

	/// <summary>
	/// Plays clip 3, then waits one second, so during that time pieces can still land on the mat.
	/// It then gathers every stacked piece under a temporary parent, spawns the completion
	/// particles there and resets the mat.
	/// </summary>
	IEnumerator ExplodeBurger()
	{
		AudioSource.PlayClipAtPoint(sandwichSounds[3], transform.position, 0.5f);
		yield return new WaitForSeconds(1f);
		GameObject g = new GameObject("Sandwich");
		// Both callers start this only while hasBottomBun is true, so the list held the bottom bun
		// at index 0 when the explosion began.
		g.transform.position = sandwichItems[0].transform.position;
		foreach (GameObject go in sandwichItems)
		{
			go.transform.parent = g.transform;
		}

		Instantiate(Resources.Load("Particles/Food Completion"), g.transform.position + Vector3.up * 0.25f, Quaternion.Euler(0f, 0f, 0f));
		// Destroying the parent also destroys every piece reparented under it.
		Destroy(g);
		ClearStuff();
		// isExploding stays set for another 0.1 seconds after the reset, so the explosion cannot
		// be restarted during that time.
		yield return new WaitForSeconds(0.1f);
		isExploding = false;
	}



}
