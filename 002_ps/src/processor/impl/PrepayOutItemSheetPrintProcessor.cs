using cn.norvenex.ps.xml;
using System;
using System.Collections;
using System.Drawing;

namespace cn.norvenex.ps.processor.impl {
/// <summary>
/// Out item sheet print processor. 
/// </summary>
public class PrepayOutItemSheetPrintProcessor : PrintProcessAdapter {
public PrepayOutItemSheetPrintProcessor() {
}

private Font titleFont = new Font("黑体",14,FontStyle.Regular,GraphicsUnit.Pixel,134);
private Font quantityFont = new Font("黑体",12,FontStyle.Regular,GraphicsUnit.Pixel,134);
private Font textFont = new Font("黑体",9,FontStyle.Regular,GraphicsUnit.Pixel,134);

public override string getIdentifier() {
return "PEG2";
}

public override ArrayList getPrintItemList() {

ArrayList retList = new ArrayList();
// Same layout as OutItemSheetPrintProcessor, with number plates and no takeout mark. Only the
// first sum row heads it; an empty scope throws at [0].
Row item = (Row)(content.getRowsByScope("sum")[0]);


retList.Add(new PrintItem("出品单",66,true,titleFont));


string id = item.Id;
retList.Add(new PrintItem("消费单：" + id,0,true,textFont));
// customer_nos prints in the larger titleFont.
retList.Add(new PrintItem("号码牌：" + item.getCellText("customer_nos"),0,true,titleFont));
// Read here, printed after every dish.
string staffName = item.getCellText("operator_name");
string madetime = item.getCellText("input_time");

retList.Add(new PrintItem("",0,true,textFont));


ArrayList itemRows = content.getRowsByScope("csdetail");


foreach( Row itemRow in itemRows) {
    string isUpdate = itemRow.getCellText("isUpdate");
    string itemName = itemRow.getCellText("consumeitem_name");
    
    // At most 12 characters print: 4 on one line, 5–8 as 4 + rest, 9–12 as 8 + rest, longer as 8 +
    // 4, so 14 characters lose 2.
    if(itemName.Length > 4) {
      //多行
      string line2=""; 
      if(itemName.Length > 8) {
        if(itemName.Length > 12) {
          line2 = itemName.Substring(8,4);
          itemName = itemName.Substring(0,8);  
        }
        else {
          line2 = itemName.Substring(8);
          itemName = itemName.Substring(0,8); 
        }
      }
      else {
        line2 = itemName.Substring(4);
        itemName = itemName.Substring(0,4);
      }
      
      retList.Add(new PrintItem(itemName,0,true,titleFont));
      retList.Add(new PrintItem(line2,0,true,titleFont));
    }   
    else {//单行
      retList.Add(new PrintItem(itemName,0,true,titleFont));
    }

    // E.g. "2/份送改", marks unbracketed.
    string number = itemRow.getCellText("quantity") + "/" + itemRow.getCellText("unit_name");
    if(itemRow.getCellText("ispresent_flag").Equals("Y")) {
      number += "送";
    }
    
    if(isUpdate.Equals("true")) {
	  number +="改";
    }

    retList.Add(new PrintItem("数量："+number,90,false,quantityFont));
    
    string doMethods = itemRow.getCellText("domethods");
    if (doMethods != null && doMethods.Length > 0) {
      // Printed whole, not split like the name.
      retList.Add(new PrintItem("做法："+itemRow.getCellText("domethods"),0,true,textFont));
    }
    
    retList.Add(new PrintItem("",0,true,textFont));
    
}

retList.Add(new PrintItem("",0,true,textFont));
retList.Add(new PrintItem("",0,true,textFont));
retList.Add(new PrintItem("入单人姓名："+ staffName,0,true,textFont));
retList.Add(new PrintItem("入单时间："+ madetime,0,true,textFont));

return retList;
}

public override int getPageLineCount() {
    return 62;
}



public override float getTopMargin() { 
    return 5f;
}

public override float getLeftMargin() {
    return 2f;
}


public override float getRowInterval() {
    return 2f;
}

public override float getColInterval() {
    return 1f;
}


}
}
