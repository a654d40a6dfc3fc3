/*
 * Turns the child hierarchy into an XML description of car patterns. Each child of this object is
 * one pattern, and each grandchild is one car whose CarBlank supplies id, velocity, category and
 * dynamics, while positions come from the car's local transform. makeXML runs in every frame the
 * right mouse button is held and rebuilds the document from scratch. It keeps the text in docStr
 * and writes it to myXMLL.xml under Application.dataPath only when that file already exists.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;


public class patternXMLMaker : MonoBehaviour {

 
    public string XMLText;
    public string path;
    public int totalPatterns;
    public XmlDocument doc;
    public string docStr;

	void Start () {
        path = Application.dataPath + "/myXMLL.xml";
	}
	
    void Update()
    {
        // GetMouseButton is true in every frame the button is held, so holding it rebuilds the
        // document once per frame.
        if (Input.GetMouseButton(1))
        {
            makeXML();
        }
    }

    public void makeXML()
    {
        doc = new XmlDocument();

        XmlNode mainNode = doc.CreateElement("PatternDoc");


        // The resulting shape is PatternDoc, then pattern with id, then car with its name text
        // followed by id, position, velocity, catagory and dynamics.
        foreach (Transform eachPattern in this.transform)
        {
            XmlNode pattern = doc.CreateElement("pattern");

            XmlNode pattern_id = doc.CreateElement("id");

            // The pattern id is the child object's name, not a number from patternMy.
            pattern_id.InnerText = eachPattern.name;
            pattern.AppendChild(pattern_id);

            foreach (Transform eachCar in eachPattern)
            {

                XmlNode car = doc.CreateElement("car");

                // The car name becomes a text node placed before the id, position, velocity,
                // catagory and dynamics elements.
                car.InnerText = eachCar.name;

                XmlNode car_id = doc.CreateElement("id");
                // Every car child needs a CarBlank; if one is missing, GetComponent returns null
                // and this line throws.
                car_id.InnerText = eachCar.GetComponent<CarBlank>().id.ToString();
                car.AppendChild(car_id);

                // position
                XmlNode position = doc.CreateElement("position");

                    XmlNode positionx = doc.CreateElement("x");
                    XmlNode positiony = doc.CreateElement("y");
                    XmlNode positionz = doc.CreateElement("z");
                    // Invariant culture keeps "." as the decimal separator whatever the device
                    // locale, so 1.5 is never written as 1,5.
                    positionx.InnerText = eachCar.localPosition.x.ToString(CultureInfo.InvariantCulture);
                    positiony.InnerText = eachCar.localPosition.y.ToString(CultureInfo.InvariantCulture);
                    positionz.InnerText = eachCar.localPosition.z.ToString(CultureInfo.InvariantCulture);
                    position.AppendChild(positionx);
                    position.AppendChild(positiony);
                    position.AppendChild(positionz);

                car.AppendChild(position);
                // okay adding positions



                // now lets add velocity

                XmlNode velocity = doc.CreateElement("velocity");

                    XmlNode velocityx = doc.CreateElement("x");
                    XmlNode velocityy = doc.CreateElement("y");
                    XmlNode velocityz = doc.CreateElement("z");
                    velocityx.InnerText = eachCar.GetComponent<CarBlank>().velocity.x.ToString(CultureInfo.InvariantCulture);
                    velocityy.InnerText = eachCar.GetComponent<CarBlank>().velocity.y.ToString(CultureInfo.InvariantCulture);
                    velocityz.InnerText = eachCar.GetComponent<CarBlank>().velocity.z.ToString(CultureInfo.InvariantCulture);
                    velocity.AppendChild(velocityx);
                    velocity.AppendChild(velocityy);
                    velocity.AppendChild(velocityz);
                car.AppendChild(velocity);
                // now adding some more fields
                XmlNode carCatagory = doc.CreateElement("catagory");
                // Enum ToString writes the member name, such as CAR or RAMP.
                carCatagory.InnerText = eachCar.GetComponent<CarBlank>().carCatagory.ToString();
                car.AppendChild(carCatagory);


                XmlNode carDynamics = doc.CreateElement("dynamics");
                carDynamics.InnerText = eachCar.GetComponent<CarBlank>().carDynamics.ToString();
                car.AppendChild(carDynamics);
                
                pattern.AppendChild(car);

            }


            
            mainNode.AppendChild(pattern);
            
        }
        doc.AppendChild(mainNode);


        // docStr holds the whole document as one string even when nothing is saved.
        docStr = doc.OuterXml;

        // Save runs only over an existing file; with no file present, the XML exists only in
        // docStr.
        if (System.IO.File.Exists(path)){
            doc.Save(path);
        }

    }




}
