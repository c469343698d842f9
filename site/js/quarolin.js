// Form checks and small helpers the back-office pages call (onsubmit, onclick, onKeyPress, javascript: links).
// A check returns 0 after telling the user why the value fails, 1 when it passes.
function Txt(s){if(/['"<>]/.test(s)){alert('不能包含 \' " < > 字符');return 0;}return 1;}
function Txt2(s,n){if(s.replace(/\s/g,'')==''){alert((n||'此项')+'不能为空');return 0;}return 1;}
function Num(s,n){if(!/^\d+$/.test(s)){alert((n||'此项')+'只能填数字');return 0;}return 1;}
function UnCn(s){if(/[^\x00-\x7f]/.test(s)){alert('只能填英文或数字');return 0;}return 1;}
function Email(s){if(!/^[^@\s]+@[^@\s]+\.[^@\s]+$/.test(s)){alert('Email 格式不正确');return 0;}return 1;}
// Checked(form,name): some box or radio of that name is ticked.
function Checked(f,n){var a=document.forms[f].elements,i;for(i=0;i<a.length;i++)if(a[i].name==n&&a[i].checked)return 1;alert('请选择');return 0;}
// onKeyPress: lets only digits (and control keys) through.
function isnum(){var e=window.event,k=e.which||e.keyCode;if(k>31&&(k<48||k>57)){e.preventDefault();e.returnValue=false;}}
// CheckAll(form[,name]): ticks or clears the form's boxes (of that name) as its chkall box is.
function CheckAll(f,n){if(typeof f=='string')f=document.forms[f];var a=f.elements,i;for(i=0;i<a.length;i++)if(a[i].type=='checkbox'&&a[i].name!='chkall'&&(!n||a[i].name==n))a[i].checked=f.chkall.checked;}
// IS(code,question): runs the code once the user confirms; returns nothing, as javascript: links need.
function IS(c,q){if(confirm(q))eval(c);}
// Show or hide the element with that ID.
function Co(id){var e=document.getElementById(id);if(e)e.style.display=e.style.display=='none'?'':'none';}
function XL(id){Co(id);}
function TreeX(id){Co(id);}
function DisplayDiv(id){Co(id);}
if(!window.X)window.X=Co;
